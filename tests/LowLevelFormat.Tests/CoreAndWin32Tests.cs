/*
 * Covers the Core and Win32 interop layers: stop-request state, identity values read from the
 * built assembly, and the unmanaged layout of two interop structs.
 */
namespace LowLevelFormat.Tests;

using System.Runtime.InteropServices;
using LowLevelFormat.Core;
using LowLevelFormat.Win32.Interop;
using Xunit;

public class CoreTests
{
    [Fact]
    public void StopRequestStaysSetOnceMade()
    {
        var controller = new DeviceOperationController();
        Assert.False(controller.IsStopRequested);
        controller.Stop();
        // A second Stop is a harmless repeat; the flag stays set.
        controller.Stop();
        Assert.True(controller.IsStopRequested);
    }

    [Fact]
    public void IdentityComesFromTheBuiltAssembly()
    {
        Assert.Equal("LowLevelFormat", AppIdentity.ProductName);
        Assert.Equal("1.0.0", AppIdentity.ProductVersion);
        Assert.Equal("LowLevelFormat v1.0.0", AppIdentity.ProductDisplayName);
    }
}

public class InteropLayoutTests
{
    [Fact]
    public void StructsMarshalToTheirWindowsSizes()
    {
        // Marshal.SizeOf measures the unmanaged layout, so these checks catch packing or field
        // changes.
        Assert.Equal(33, Marshal.SizeOf<SendCmdInParams>());
        Assert.Equal(18, Marshal.SizeOf<UsbDeviceDescriptor>());
    }
}
