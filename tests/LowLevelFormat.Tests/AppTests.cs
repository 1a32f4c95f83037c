/*
 * Exercises the App layer through its public surface. The licence dialog is driven through its
 * real modal loop, and its layout is checked in pixels. The diagnostics builder's launch
 * dictionary and bug-report JSON are parsed back and checked key by key.
 */
namespace LowLevelFormat.Tests;

using System.Text.Json;
using LowLevelFormat.App;
using LowLevelFormat.Core;
using Xunit;
using WinForms = System.Windows.Forms;

public class EulaDialogTests
{
    /// <summary>
    /// Runs the dialog modally and clicks the chosen button once the dialog has appeared. The
    /// returned DialogResult is whatever that button's click set on the form.
    /// </summary>
    private static WinForms.DialogResult ShowAndClick(Func<EulaDialog, WinForms.IButtonControl> button)
    {
        using var dialog = new EulaDialog();
        // The click must wait for the Shown event: ShowDialog blocks until the form closes, so a
        // click queued before the call would never reach a visible dialog.
        dialog.Shown += (_, _) => button(dialog).PerformClick();
        return dialog.ShowDialog();
    }

    [Fact]
    public void AcceptGivesOkAndDeclineGivesCancel()
    {
        Assert.Equal(WinForms.DialogResult.OK, ShowAndClick(dialog => dialog.AcceptButton));
        Assert.Equal(WinForms.DialogResult.Cancel, ShowAndClick(dialog => dialog.CancelButton));
    }

    [Fact]
    public void AgreementNamesTheProductAndButtonsSitBottomRight()
    {
        using var dialog = new EulaDialog();
        // Forces layout before the bounds are read, so the asserted rectangles reflect the
        // dialog's arranged positions rather than their state at construction.
        dialog.PerformLayout();
        var agreement = dialog.Controls.OfType<WinForms.TextBox>().Single();
        Assert.StartsWith(AppIdentity.ProductDisplayName + " License Agreement", agreement.Text);
        // Both buttons are 82 by 30 at y 476; the accept button ends at 570 + 82 = 652, which
        // leaves a 10-pixel gap before the cancel button at 662.
        Assert.Equal(new System.Drawing.Rectangle(570, 476, 82, 30), ((WinForms.Control)dialog.AcceptButton).Bounds);
        Assert.Equal(new System.Drawing.Rectangle(662, 476, 82, 30), ((WinForms.Control)dialog.CancelButton).Bounds);
    }
}

public class DiagnosticsPayloadBuilderTests
{
    [Fact]
    public void LaunchPayloadHoldsTheNineKeys()
    {
        var payload = DiagnosticsPayloadBuilder.BuildLaunchPayload(true, "gui");
        // Uses the null-forgiving operator on PrimaryScreen, so this test expects a machine with a
        // display attached.
        var screen = WinForms.Screen.PrimaryScreen!.Bounds;
        // Nine keys are counted but only seven are checked by value below.
        Assert.Equal(9, payload.Count);
        Assert.Equal("app_launch", payload["event_type"]);
        Assert.Equal(AppIdentity.ProductDisplayName, payload["application_name"]);
        Assert.Equal(AppIdentity.ProductVersion, payload["application_version"]);
        Assert.Equal(true, payload["is_elevated"]);
        Assert.Equal("gui", payload["launch_mode"]);
        Assert.Equal($"{screen.Width}x{screen.Height}", payload["desktop_resolution"]);
        Assert.True(DateTimeOffset.TryParse((string)payload["timestamp"], out _));
    }

    [Fact]
    public void EmptySelectionGivesOnlyTheBaseKeys()
    {
        var selection = new BugReportSelectionState { FreeformCommentText = "it froze" };
        // SessionLogText is set in the context but IncludeSessionLog is false, so the log must not
        // appear in the output.
        using var json = JsonDocument.Parse(DiagnosticsPayloadBuilder.BuildBugReportJson(selection, new BugReportContext { SessionLogText = "log" }));
        var root = json.RootElement;
        // Names are sorted ordinally because this test checks which keys exist, not the order they
        // are written in.
        Assert.Equal(
            new[] { "application_name", "event_type", "freeform_comment_text", "schema_version", "selected_bug_report_fields", "timestamp" },
            root.EnumerateObject().Select(p => p.Name).OrderBy(n => n, StringComparer.Ordinal));
        Assert.Equal("manual_bug_report", root.GetProperty("event_type").GetString());
        Assert.Equal("it froze", root.GetProperty("freeform_comment_text").GetString());
        Assert.Equal(0, root.GetProperty("selected_bug_report_fields").GetArrayLength());
    }

    [Fact]
    public void FullSelectionGivesEveryGroupInTheFixedLabelOrder()
    {
        var selection = new BugReportSelectionState
        {
            IncludeAppAndOsVersion = true,
            IncludeDesktopResolution = true,
            IncludeCurrentStateSummary = true,
            IncludeSelectedDevicePath = true,
            IncludeSessionLog = true,
            IncludeHealthTranscript = true,
            IncludeScreenshot = true,
        };
        var context = new BugReportContext
        {
            IsElevated = true,
            SelectedDevicePath = @"\\.\PhysicalDrive1",
            Screenshot1Base64EncodedPng = "iVBORw0KGgo=",
        };
        using var json = JsonDocument.Parse(DiagnosticsPayloadBuilder.BuildBugReportJson(selection, context));
        var root = json.RootElement;
        // The expected labels do not follow the order of the selection's Include properties, so
        // this pins the builder's own label order.
        Assert.Equal(
            new[]
            {
                "session_log_text",
                "selected_device_path + selected_device_summary_text",
                "application_name + application_version + operating_system_version + is_elevated",
                "desktop_resolution",
                "screenshot1_base64_encoded_png",
                "current_workflow_step + current_status_text + current_selection_summary_text",
                "health_transcript_text",
            },
            root.GetProperty("selected_bug_report_fields").EnumerateArray().Select(e => e.GetString()));
        // 18 = 6 base keys + 12 group keys: 1 log, 2 device, 3 version (application_name is
        // already a base key), 1 resolution, 1 screenshot, 3 state, 1 transcript.
        Assert.Equal(18, root.EnumerateObject().Count());
        Assert.Equal(JsonValueKind.True, root.GetProperty("is_elevated").ValueKind);
        // OperatingSystemVersion was left unset, so the key is present with a JSON null value
        // rather than being omitted.
        Assert.Equal(JsonValueKind.Null, root.GetProperty("operating_system_version").ValueKind);
        Assert.Equal(@"\\.\PhysicalDrive1", root.GetProperty("selected_device_path").GetString());
        Assert.Equal("iVBORw0KGgo=", root.GetProperty("screenshot1_base64_encoded_png").GetString());
    }
}
