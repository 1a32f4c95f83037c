/*
 * Managed mirrors of native storage, device-setup and SCSI/ATA pass-through structures, declared
 * field by field in native order so the marshaler can copy them to and from unmanaged buffers.
 * Reordering, adding or retyping a field moves every later offset and breaks the exchange.
 * ByValArray fields must hold exactly SizeConst elements when a struct is marshaled to native
 * memory, or marshaling throws. Several structs declare only a fixed head or a single element, and
 * the variable-length data the native side returns lies past them in the same buffer.
 */
using System;
using System.Runtime.InteropServices;

namespace LowLevelFormat.Win32.Interop;

/// <summary>
/// Pack = 1 removes all padding, so the marshaled size is 4 + 8 + 1 + 3 + 16 + 1 = 33 bytes, with
/// DriveRegs starting at offset 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct SendCmdInParams
{
    public uint BufferSize;
    public IdeRegs DriveRegs;
    public byte DriveNumber;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public byte[] Reserved;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public uint[] Reserved2;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
    public byte[] Buffer;
}

/// <summary>
/// cbSize must hold this struct's own marshaled size; the pointer-sized Reserved makes that 32
/// bytes in a 64-bit process (4 + 16 + 4, then 8) and 28 in a 32-bit one.
/// </summary>
internal struct SpDeviceInterfaceData
{
    public int cbSize;
    public Guid InterfaceClassGuid;
    public int Flags;
    public nuint Reserved;
}

internal struct SpDevinfoData
{
    public int cbSize;
    public Guid ClassGuid;
    /// <summary>
    /// Kept as int, the same type the CfgMgr32 functions take for a device instance.
    /// </summary>
    public int DevInst;
    public nuint Reserved;
}

/// <summary>
/// AdditionalParameters stands in for the native one-byte trailing array; default padding rounds
/// the struct to 12 bytes.
/// </summary>
internal struct StoragePropertyQuery
{
    public int PropertyId;
    public int QueryType;
    public byte AdditionalParameters;
}

internal struct StorageDescriptorHeader
{
    /// <summary>
    /// Size reports how many bytes the full descriptor needs, so a header-sized query can size the
    /// buffer for a second, complete query.
    /// </summary>
    public int Version;
    public int Size;
}

/// <summary>
/// Only the fixed head is declared; the four offsets count from the start of the descriptor and
/// point at strings later in the same returned buffer.
/// </summary>
internal struct StorageDeviceDescriptor
{
    public int Version;
    public int Size;
    public byte DeviceType;
    public byte DeviceTypeModifier;
    /// <summary>
    /// U1 matches the one-byte native BOOLEAN; without it bool marshals as four bytes and shifts
    /// every later field.
    /// </summary>
    [MarshalAs(UnmanagedType.U1)]
    public bool RemovableMedia;
    [MarshalAs(UnmanagedType.U1)]
    public bool CommandQueueing;
    public int VendorIdOffset;
    public int ProductIdOffset;
    public int ProductRevisionOffset;
    public int SerialNumberOffset;
    public byte BusType;
    public int RawPropertiesLength;
}

internal struct StorageAdapterDescriptor
{
    public int Version;
    public int Size;
    public int MaximumTransferLength;
    public int MaximumPhysicalPages;
    /// <summary>
    /// Buffer addresses must have these low bits clear; a mask of 3 means 4-byte alignment.
    /// </summary>
    public int AlignmentMask;
    [MarshalAs(UnmanagedType.U1)]
    public bool AdapterUsesPio;
    [MarshalAs(UnmanagedType.U1)]
    public bool AdapterScansDown;
    [MarshalAs(UnmanagedType.U1)]
    public bool CommandQueueing;
    [MarshalAs(UnmanagedType.U1)]
    public bool AcceleratedTransfer;
    public byte BusType;
    public short BusMajorVersion;
    public short BusMinorVersion;
    public byte SrbType;
    public byte AddressType;
}

internal struct DeviceTrimDescriptor
{
    public int Version;
    public int Size;
    [MarshalAs(UnmanagedType.U1)]
    public bool TrimEnabled;
}

/// <summary>
/// Both values are in bytes; each range takes 16 bytes.
/// </summary>
internal struct DeviceDataSetRange
{
    public long StartingOffset;
    public ulong LengthInBytes;
}

/// <summary>
/// The offsets count from the start of this 28-byte header; if one range follows it at 8-byte
/// alignment, DataSetRangesOffset is 32 and DataSetRangesLength is 16.
/// </summary>
internal struct DeviceManageDataSetAttributes
{
    public uint Size;
    public uint Action;
    public uint Flags;
    public uint ParameterBlockOffset;
    public uint ParameterBlockLength;
    public uint DataSetRangesOffset;
    public uint DataSetRangesLength;
}

internal struct ScsiPassThroughWithBuffers
{
    public ScsiPassThrough Spt;
    /// <summary>
    /// Filler pads after the header so SenseBuffer starts aligned; the header's offset fields are
    /// measured from the start of this struct.
    /// </summary>
    public uint Filler;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] SenseBuffer;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
    public byte[] DataBuffer;
}

internal struct ScsiPassThroughDirectWithBuffer
{
    public ScsiPassThroughDirect Sptd;
    public uint Filler;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] SenseBuffer;
}

internal struct StoragePredictFailure
{
    public uint PredictFailure;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
    public byte[] VendorSpecific;
}

internal struct GetLengthInformation
{
    /// <summary>
    /// Size of the device in bytes.
    /// </summary>
    public long Length;
}

/// <summary>
/// Default layout inserts 4 bytes of padding after DiskNumber, so StartingOffset sits at offset 8
/// and the struct takes 24 bytes.
/// </summary>
internal struct DiskExtent
{
    public int DiskNumber;
    public long StartingOffset;
    public long ExtentLength;
}

/// <summary>
/// Declares one extent; when NumberOfDiskExtents is larger, the further extents follow this one in
/// the returned buffer.
/// </summary>
internal struct VolumeDiskExtents
{
    public int NumberOfDiskExtents;
    public DiskExtent Extents;
}

internal struct StorageAccessAlignmentDescriptor
{
    public int Version;
    public int Size;
    public int BytesPerCacheLine;
    public int BytesOffsetForCacheAlignment;
    public int BytesPerLogicalSector;
    public int BytesPerPhysicalSector;
    public int BytesOffsetForSectorAlignment;
}

internal struct GetDiskAttributes
{
    public int Version;
    public int Reserved1;
    public ulong Attributes;
}

internal struct SetDiskAttributes
{
    public int Version;
    [MarshalAs(UnmanagedType.U1)]
    public bool Persist;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public byte[] Reserved1;
    public ulong Attributes;
    /// <summary>
    /// Only the attribute bits set in this mask are changed; the rest keep their current value.
    /// </summary>
    public ulong AttributesMask;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public int[] Reserved2;
}

internal struct StorageDeviceNumber
{
    public int DeviceType;
    public int DeviceNumber;
    public int PartitionNumber;
}

/// <summary>
/// The embedded struct begins 8 bytes in, so its data sits at 8 + ProtocolDataOffset from the start
/// of this descriptor.
/// </summary>
internal struct StorageProtocolDataDescriptor
{
    public int Version;
    public int Size;
    public StorageProtocolSpecificData ProtocolSpecificData;
}

/// <summary>
/// The eight ATA task-file registers, one byte each, in the order the drive reads them.
/// </summary>
internal struct IdeRegs
{
    public byte Features;
    public byte SectorCount;
    public byte SectorNumber;
    public byte CylLow;
    public byte CylHigh;
    public byte DriveHead;
    public byte Command;
    public byte Reserved;
}

/// <summary>
/// DataBufferOffset and SenseInfoOffset count from the start of this header, so the data and sense
/// buffers follow it in the same allocation.
/// </summary>
internal struct ScsiPassThrough
{
    public ushort Length;
    public byte ScsiStatus;
    public byte PathId;
    public byte TargetId;
    public byte Lun;
    public byte CdbLength;
    public byte SenseInfoLength;
    public byte DataIn;
    public uint DataTransferLength;
    public uint TimeOutValue;
    /// <summary>
    /// Pointer-sized, so the header's size and the offsets that follow differ between 32- and
    /// 64-bit processes.
    /// </summary>
    public nuint DataBufferOffset;
    public uint SenseInfoOffset;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public byte[] Cdb;
}

/// <summary>
/// DataBuffer points at caller memory that must stay pinned until the call returns.
/// </summary>
internal struct ScsiPassThroughDirect
{
    public ushort Length;
    public byte ScsiStatus;
    public byte PathId;
    public byte TargetId;
    public byte Lun;
    public byte CdbLength;
    public byte SenseInfoLength;
    public byte DataIn;
    public uint DataTransferLength;
    public uint TimeOutValue;
    public IntPtr DataBuffer;
    public uint SenseInfoOffset;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public byte[] Cdb;
}

/// <summary>
/// ProtocolDataOffset counts from the start of this struct; the returned data follows it.
/// </summary>
internal struct StorageProtocolSpecificData
{
    public int ProtocolType;
    public uint DataType;
    public uint ProtocolDataRequestValue;
    public uint ProtocolDataRequestSubValue;
    public uint ProtocolDataOffset;
    public uint ProtocolDataLength;
    public uint FixedProtocolReturnData;
    public uint ProtocolDataRequestSubValue2;
    public uint ProtocolDataRequestSubValue3;
    public uint ProtocolDataRequestSubValue4;
}
