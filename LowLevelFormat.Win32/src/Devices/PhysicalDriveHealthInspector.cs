/*
 * Declares private, immutable records nested in the inspector class that carry ATA drive data:
 * identify fields, the SMART overall verdict, self-test log entries and error log entries with the
 * commands listed for each. Most fields are held as text, while raw register values stay as bytes.
 * The records have no behaviour of their own and compare by value.
 */
using Microsoft.Win32.SafeHandles;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using LowLevelFormat.Core;

namespace LowLevelFormat.Win32.Devices;

public sealed partial class PhysicalDriveHealthInspector : IDeviceHealthInspector
{
	#region ATA data classes

	private sealed partial record AtaIdentifyInfo(
		string ModelNumber,
		string SerialNumber,
		string FirmwareRevision,
		string AtaMajorVersionText,
		string SataVersionText,
		string? WorldWideName,
		string RotationRateText,
		string FormFactorText,
		string LogicalSectorSizeText,
		string PhysicalSectorSizeText,
		string UserAddressableSectorsText,
		string SmartSupportText,
		string SecurityText,
		string TrimSupportText,
		string WriteCacheText,
		string ReadLookAheadText)
	{
		/// <summary>
		/// Shared placeholder with every string field empty and WorldWideName null; the static
		/// property is initialised once, so each access returns the same instance.
		/// </summary>
		public static AtaIdentifyInfo Empty { get; } = new(
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			null,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty);
	}

	/// <summary>
	/// Passed is nullable so that a missing verdict (null) stays distinct from a failed one
	/// (false).
	/// </summary>
	private sealed record AtaSmartOverallStatus(
		string ResultText,
		bool? Passed)
	{
		/// <summary>
		/// Shared instance for an undetermined verdict, pairing the text "Unknown" with a null
		/// Passed.
		/// </summary>
		public static AtaSmartOverallStatus Unknown { get; } = new("Unknown", null);
	}

	private sealed record AtaSelfTestEntry(
		int Index,
		string Description,
		string StatusText,
		int RemainingPercent,
		int LifetimeHours,
		string FirstErrorLbaText);

	/// <summary>
	/// The command register and device bytes stay raw while the other values are kept as text.
	/// </summary>
	private sealed record AtaErrorCommandEntry(
		byte CommandRegister,
		string CommandText,
		string FeatureText,
		string SectorCountText,
		string LbaText,
		byte DeviceHead,
		byte DeviceCommand,
		string PowerUpTimeText);

	/// <summary>
	/// Holds the same register fields as AtaErrorLogEntry but has no entry number or command list.
	/// </summary>
	private sealed record AtaErrorData(
		byte ErrorRegister,
		byte StatusRegister,
		string SectorCountText,
		string SectorNumberText,
		string CylinderLowText,
		string CylinderHighText,
		byte DeviceHead,
		string DeviceStateText,
		string LbaText);

	private sealed partial record AtaErrorLogEntry(
		int EntryNumber,
		string DeviceStateText,
		byte ErrorRegister,
		byte StatusRegister,
		string SectorCountText,
		string SectorNumberText,
		string CylinderLowText,
		string CylinderHighText,
		byte DeviceHead,
		string LbaText,
		IReadOnlyList<AtaErrorCommandEntry> Commands);

	#endregion
}
