/*
 * Records for a device operation's request, its progress reports and its final outcome, with enums
 * naming the operation kind and how it ended.
 */
namespace LowLevelFormat.Core;

/// <summary>
/// QuickWipe is optional and defaults to false.
/// </summary>
public sealed record DeviceOperationPlan(
    DeviceSummary Device,
    DeviceOperationKind Kind,
    bool QuickWipe = false);

public sealed record DeviceOperationProgress(
    DeviceOperationKind Kind,
    string StatusText,
    long BytesCompleted,
    long TotalBytes,
    long? CurrentSector,
    TimeSpan Elapsed,
    double AverageBytesPerSecond,
    bool ResetSpeedWindow = false);

public sealed record DeviceOperationCompletion(
    DeviceOperationCompletionStatus Status,
    DeviceOperationKind Kind,
    long BytesCompleted,
    long TotalBytes,
    TimeSpan Elapsed,
    double AverageBytesPerSecond,
    string Summary,
    string? FailureMessage = null);

public enum DeviceOperationKind
{
    Wipe,
    Trim,
}

/// <summary>
/// Stopped follows DeviceOperationController.Stop; Failed comes with a FailureMessage.
/// </summary>
public enum DeviceOperationCompletionStatus
{
    Completed,
    Stopped,
    Failed,
}
