/*
 * Defines shared identity and data shapes. AppIdentity reads the product name and version from the
 * assembly's attributes and builds display and banner strings from them. AppRuntime holds a
 * process-wide debug flag. The records carry device, volume and health data.
 */
using System.Collections.Generic;
using System.Reflection;

namespace LowLevelFormat.Core;

public static class AppIdentity
{
    public const string WebsiteUrl = "https://vendor-site.example";
    public const string WebsiteLabel = "vendor-site.example";

    /// <summary>
    /// Falls back from the product attribute to the title attribute, then to "unknown", so the name
    /// is never null.
    /// </summary>
    public static string ProductName =>
        typeof(AppIdentity).Assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product
        ?? typeof(AppIdentity).Assembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title
        ?? "unknown";

    public static string ProductSettingsName => ProductName;

    /// <summary>
    /// Prefers the informational version, then the assembly version; ProductVersionShort returns
    /// this same string unchanged.
    /// </summary>
    public static string ProductVersion =>
        typeof(AppIdentity).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
        ?? typeof(AppIdentity).Assembly.GetName().Version?.ToString()
        ?? "unknown";

    public static string ProductVersionShort => ProductVersion;

    /// <summary>
    /// Example: product "X" at version 1.2 gives "X v1.2"; the banner then appends "; " and
    /// WebsiteUrl.
    /// </summary>
    public static string ProductDisplayName => ProductName + " v" + ProductVersion;

    public static string ProductBannerText => ProductDisplayName + "; " + WebsiteUrl;
}

public static class AppRuntime
{
    /// <summary>
    /// Static auto-property with no synchronization, shared by the whole process and false until
    /// set.
    /// </summary>
    public static bool DebugEnabled { get; set; }
}

public sealed record VolumeMountInfo(string VolumeName, IReadOnlyList<string> MountPaths, int? PartitionNumber)
{
}

/// <summary>
/// Trailing parameters default to empty strings or null, so a caller can construct it from the
/// first nine values alone.
/// </summary>
public sealed record DeviceSummary(
    int DeviceNumber,
    string DevicePath,
    long CapacityBytes,
    int? LogicalSectorSize,
    string BusType,
    string Model,
    string Firmware,
    string SerialNumber,
    IReadOnlyList<VolumeMountInfo> Volumes,
    string Manufacturer = "",
    string PnpInstanceId = "",
    string ParentPnpInstanceId = "",
    IReadOnlyList<string>? HardwareIds = null,
    string UsbVendorId = "",
    string UsbProductId = "",
    string UsbRevision = "",
    bool? IsRemovableMedia = null,
    string UsbCurrentSpeed = "",
    string UsbMaxSupportedSpeed = "",
    int? PhysicalSectorSize = null)
{
}

public sealed record DeviceHealthEntry(string Label, string Value);

public sealed record DeviceHealthSnapshot(
    DeviceHealthState State,
    string Summary,
    string Source,
    IReadOnlyList<DeviceHealthEntry> Entries,
    string Notes);

/// <summary>
/// Unknown when no verdict was read; Failing when the drive reports or predicts failure.
/// </summary>
public enum DeviceHealthState
{
    Unknown,
    Healthy,
    Failing,
}

public interface IDeviceHealthInspector
{
}
