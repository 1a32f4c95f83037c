/*
 * Configuration-manager entry points, USB hub control codes and the connection structures they
 * fill, which let a caller walk from a device node up to its parents, read device IDs and registry
 * properties, and learn which USB protocols and speeds a connected device supports. The CfgMgr32
 * functions return their status directly instead of through the last-error value, and the USB
 * structures travel in the buffer of a hub control request.
 */
using System.Runtime.InteropServices;

namespace LowLevelFormat.Win32.Interop;

internal static class CfgMgr32
{
    /// <summary>
    /// CfgMgr32 functions return a status code; only zero means success.
    /// </summary>
    internal const int CrSuccess = 0;
    internal const int CmDrpDriver = 0x0A;

    [DllImport("CfgMgr32.dll", SetLastError = false)]
    internal static extern int CM_Get_Parent(out int parentDevInst, int devInst, int flags);

    /// <summary>
    /// The length reported excludes the terminating null, so the buffer passed to CM_Get_Device_ID
    /// needs one more character.
    /// </summary>
    [DllImport("CfgMgr32.dll", CharSet = CharSet.Unicode, SetLastError = false)]
    internal static extern int CM_Get_Device_ID_Size(out int pulLen, int dnDevInst, int ulFlags);

    [DllImport("CfgMgr32.dll", CharSet = CharSet.Unicode, SetLastError = false)]
    internal static extern int CM_Get_Device_ID(int dnDevInst, System.Text.StringBuilder buffer, int bufferLen, int ulFlags);

    [DllImport("CfgMgr32.dll", CharSet = CharSet.Unicode, SetLastError = false)]
    internal static extern int CM_Get_DevNode_Registry_Property(
        int dnDevInst,
        int ulProperty,
        out int pulRegDataType,
        byte[] buffer,
        ref int pulLength,
        int ulFlags);
}

internal static class UsbInterop
{
    internal const uint IoctlUsbGetNodeConnectionDriverKeyName = 0x220420;
    internal const uint IoctlUsbGetNodeConnectionInformationEx = 0x220448;
    internal const uint IoctlUsbGetNodeConnectionInformationExV2 = 0x22045C;
    internal const uint UsbProtocolUsb11 = 0x00000001;
    internal const uint UsbProtocolUsb20 = 0x00000002;
    internal const uint UsbProtocolUsb30 = 0x00000004;
    internal const uint UsbPortFlagOperatingAtSuperSpeedOrHigher = 0x00000001;
    internal const uint UsbPortFlagDeviceIsSuperSpeedCapableOrHigher = 0x00000002;
    internal const uint UsbPortFlagDeviceIsOperatingAtSuperSpeedPlusOrHigher = 0x00000004;
    internal const uint UsbPortFlagDeviceIsSuperSpeedPlusCapableOrHigher = 0x00000008;
}

internal struct UsbNodeConnectionInformationEx
{
    /// <summary>
    /// The caller sets the port number to ask about; the remaining fields come back filled.
    /// </summary>
    public uint ConnectionIndex;
    public UsbDeviceDescriptor DeviceDescriptor;
    public byte CurrentConfigurationValue;
    public byte Speed;
    [MarshalAs(UnmanagedType.U1)]
    public bool DeviceIsHub;
    public ushort DeviceAddress;
    public uint NumberOfOpenPipes;
    public int ConnectionStatus;
}

internal struct UsbNodeConnectionInformationExV2
{
    public uint ConnectionIndex;
    /// <summary>
    /// The caller sets Length to the struct's size and SupportedUsbProtocols to the UsbProtocol
    /// bits to ask about; Flags comes back as UsbPortFlag bits.
    /// </summary>
    public uint Length;
    public uint SupportedUsbProtocols;
    public uint Flags;
}

/// <summary>
/// Byte-packed to the 18 bytes the device sends; the BCD fields hold versions as binary-coded
/// decimal, and the I… fields are string descriptor indexes, zero when absent.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsbDeviceDescriptor
{
    public byte Length;
    public byte DescriptorType;
    /// <summary>
    /// Binary-coded decimal: 0x0210 reads as USB 2.1.
    /// </summary>
    public ushort BcdUsb;
    public byte DeviceClass;
    public byte DeviceSubClass;
    public byte DeviceProtocol;
    public byte MaxPacketSize0;
    public ushort IdVendor;
    public ushort IdProduct;
    public ushort BcdDevice;
    public byte IManufacturer;
    public byte IProduct;
    public byte ISerialNumber;
    public byte NumConfigurations;
}
