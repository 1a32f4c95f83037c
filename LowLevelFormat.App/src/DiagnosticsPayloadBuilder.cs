/*
 * Builds two diagnostic records as string-keyed dictionaries: a launch record returned as-is, and
 * a manual bug report serialized to JSON. Both share the base keys timestamp, schema_version,
 * event_type and application_name. The bug report then copies groups of values from a
 * BugReportContext, one group for each flag set on the BugReportSelectionState.
 */
namespace LowLevelFormat.App;

using System.Runtime.InteropServices;
using System.Text.Json;
using Core;
using WinForms = System.Windows.Forms;

internal static class DiagnosticsPayloadBuilder
{
    /// <summary>
    /// Local time on a 24-hour clock, with whole seconds and the UTC offset. No format provider is
    /// passed, so the ':' separators follow the current culture.
    /// </summary>
    private static string FormatTimestamp(DateTimeOffset value)
    {
        return value.ToString("yyyy-MM-ddTHH:mm:sszzz");
    }

    public static IReadOnlyDictionary<string, object> BuildLaunchPayload(bool isElevated, string launchMode)
    {
        return new Dictionary<string, object>
        {
            ["timestamp"] = FormatTimestamp(DateTimeOffset.Now),
            ["schema_version"] = "1",
            ["event_type"] = "app_launch",
            ["application_name"] = AppIdentity.ProductDisplayName,
            ["application_version"] = GetApplicationVersion(),
            ["operating_system_version"] = RuntimeInformation.OSDescription,
            ["desktop_resolution"] = GetDesktopResolution(),
            ["is_elevated"] = isElevated,
            ["launch_mode"] = launchMode,
        };
    }

    public static string GetApplicationVersion()
    {
        return AppIdentity.ProductVersionShort;
    }

    public static string GetDesktopResolution()
    {
        // Falls back to the virtual screen, which spans all monitors, when there is no primary
        // screen. For example, 1920x1080 and 1280x1024 monitors side by side and aligned at the
        // top would then give "3200x1080".
        var bounds = WinForms.Screen.PrimaryScreen?.Bounds ?? WinForms.SystemInformation.VirtualScreen;
        return $"{bounds.Width}x{bounds.Height}";
    }

    public static string BuildBugReportJson(
        BugReportSelectionState selection,
        BugReportContext context)
    {
        // These keys are present whatever the selection, so an empty selection still yields the
        // timestamp, event type, name, comment text and an empty selected_bug_report_fields array.
        var payload = new Dictionary<string, object>
        {
            ["timestamp"] = FormatTimestamp(DateTimeOffset.Now),
            ["schema_version"] = "1",
            ["event_type"] = "manual_bug_report",
            ["application_name"] = AppIdentity.ProductDisplayName,
            ["freeform_comment_text"] = selection.FreeformCommentText,
            ["selected_bug_report_fields"] = BuildSelectedFields(selection),
        };

        // Each block adds keys that are not set above, so nothing is overwritten; a null context
        // value is written as JSON null.
        if (selection.IncludeAppAndOsVersion)
        {
            payload["application_version"] = context.ApplicationVersion;
            payload["operating_system_version"] = context.OperatingSystemVersion;
            payload["is_elevated"] = context.IsElevated;
        }

        if (selection.IncludeDesktopResolution)
        {
            payload["desktop_resolution"] = context.DesktopResolution;
        }

        if (selection.IncludeCurrentStateSummary)
        {
            payload["current_workflow_step"] = context.CurrentWorkflowStep;
            payload["current_status_text"] = context.CurrentStatusText;
            payload["current_selection_summary_text"] = context.CurrentSelectionSummaryText;
        }

        if (selection.IncludeSelectedDevicePath)
        {
            payload["selected_device_path"] = context.SelectedDevicePath;
            payload["selected_device_summary_text"] = context.SelectedDeviceSummaryText;
        }

        if (selection.IncludeSessionLog)
        {
            payload["session_log_text"] = context.SessionLogText;
        }

        if (selection.IncludeHealthTranscript)
        {
            payload["health_transcript_text"] = context.HealthTranscriptText;
        }

        if (selection.IncludeScreenshot)
        {
            payload["screenshot1_base64_encoded_png"] = context.Screenshot1Base64EncodedPng;
        }

        // Values are serialized by their runtime type, so the selected-field list becomes a JSON
        // array and is_elevated a JSON boolean.
        return JsonSerializer.Serialize(payload);
    }

    /// <summary>
    /// Adds one label per set flag, in a fixed order that differs from the order in which keys are
    /// added to the payload. A label joined with " + " names a group of keys sent together. The
    /// app-and-OS label also names application_name, which the payload holds even when that flag is
    /// off.
    /// </summary>
    private static IReadOnlyList<string> BuildSelectedFields(BugReportSelectionState selection)
    {
        var selectedFields = new List<string>();
        if (selection.IncludeSessionLog)
        {
            selectedFields.Add("session_log_text");
        }

        if (selection.IncludeSelectedDevicePath)
        {
            selectedFields.Add("selected_device_path + selected_device_summary_text");
        }

        if (selection.IncludeAppAndOsVersion)
        {
            selectedFields.Add("application_name + application_version + operating_system_version + is_elevated");
        }

        if (selection.IncludeDesktopResolution)
        {
            selectedFields.Add("desktop_resolution");
        }

        if (selection.IncludeScreenshot)
        {
            selectedFields.Add("screenshot1_base64_encoded_png");
        }

        if (selection.IncludeCurrentStateSummary)
        {
            selectedFields.Add("current_workflow_step + current_status_text + current_selection_summary_text");
        }

        if (selection.IncludeHealthTranscript)
        {
            selectedFields.Add("health_transcript_text");
        }

        return selectedFields;
    }
}
