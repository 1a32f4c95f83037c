/*
 * Declares the operations a caller needs on a physical drive: opening it for reading or
 * read-write, trimming byte ranges, locking its volumes, preparing the disk for destructive I/O
 * and refreshing its properties. Methods given an IProgress<string> report log text through it,
 * and the IDisposable results hold a lock or preparation until disposed.
 */
using System;
using System.IO;

namespace LowLevelFormat.Win32.Devices;

internal interface IPhysicalDriveOperationAccessor
{
    Stream OpenRead(LowLevelFormat.Core.DeviceSummary device);
    Stream OpenReadWrite(LowLevelFormat.Core.DeviceSummary device, IProgress<string> logProgress);
    /// <summary>
    /// Turns the caller's requested trim chunk size into the size to use for this device.
    /// </summary>
    long GetTrimChunkBytes(LowLevelFormat.Core.DeviceSummary device, long requestedChunkBytes, IProgress<string> logProgress);
    long TrimDeviceRange(LowLevelFormat.Core.DeviceSummary device, long startingOffset, long lengthInBytes, IProgress<string> logProgress);
    IDisposable LockVolumes(LowLevelFormat.Core.DeviceSummary device, IProgress<string> logProgress);
    IDisposable PrepareDiskForDestructiveIo(LowLevelFormat.Core.DeviceSummary device, IProgress<string> logProgress);
    /// <summary>
    /// successMessage is the text to report through logProgress once the refresh is done.
    /// </summary>
    void RefreshDeviceProperties(LowLevelFormat.Core.DeviceSummary device, IProgress<string> logProgress, string successMessage);
}
