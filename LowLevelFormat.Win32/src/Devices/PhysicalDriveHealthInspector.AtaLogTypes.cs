/*
 * Declares private data holders that the drive health inspector uses for ATA logs: a mutable
 * container of raw log byte buffers, and two immutable records that describe statistic fields and
 * log directory entries.
 */
using LowLevelFormat.Core;

namespace LowLevelFormat.Win32.Devices;

public sealed partial class PhysicalDriveHealthInspector : IDeviceHealthInspector
{
	private sealed partial record AtaErrorLogEntry;

	private sealed class AtaSupplementalLogs
	{
		public byte[]? SctStatusLog { get; set; }

		public byte[]? ExtendedSmartErrorLog { get; set; }

		public byte[]? ExtendedSelfTestLog { get; set; }

		/// <summary>
		/// The dictionary is created empty and has no setter, so it is never null and callers add
		/// entries to it instead of replacing it.
		/// </summary>
		public Dictionary<byte, byte[]> DeviceStatisticsPages { get; } = new();

		public byte[]? PendingDefectsLog { get; set; }

		public string PendingDefectsFailureDetail { get; set; } = string.Empty;

		public byte[]? SataPhyEventCountersLog { get; set; }
	}

	private sealed record AtaDeviceStatisticDefinition(
		int Offset,
		int Size,
		string Description);

	private sealed record AtaSmartLogDirectoryEntry(
		byte StartAddress,
		byte EndAddress,
		ushort SectorCount,
		string Description);
}
