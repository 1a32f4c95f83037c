/*
 * What DiagnosticsPayloadBuilder.BuildBugReportJson reads: the user's choices, and the values the
 * program had when the report was made. A null context value is written as JSON null.
 */
namespace LowLevelFormat.App;

internal sealed class BugReportSelectionState
{
    public string FreeformCommentText { get; set; } = string.Empty;

    public bool IncludeAppAndOsVersion { get; set; }

    public bool IncludeDesktopResolution { get; set; }

    public bool IncludeCurrentStateSummary { get; set; }

    public bool IncludeSelectedDevicePath { get; set; }

    public bool IncludeSessionLog { get; set; }

    public bool IncludeHealthTranscript { get; set; }

    public bool IncludeScreenshot { get; set; }
}

internal sealed class BugReportContext
{
    public string? ApplicationVersion { get; set; }

    public string? OperatingSystemVersion { get; set; }

    public bool IsElevated { get; set; }

    public string? DesktopResolution { get; set; }

    public string? CurrentWorkflowStep { get; set; }

    public string? CurrentStatusText { get; set; }

    public string? CurrentSelectionSummaryText { get; set; }

    public string? SelectedDevicePath { get; set; }

    public string? SelectedDeviceSummaryText { get; set; }

    public string? SessionLogText { get; set; }

    public string? HealthTranscriptText { get; set; }

    public string? Screenshot1Base64EncodedPng { get; set; }
}
