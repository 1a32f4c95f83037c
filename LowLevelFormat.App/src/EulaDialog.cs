/*
 * Shows a licence dialog whose result the caller reads: Accept returns DialogResult.OK and Decline
 * returns Cancel, with Enter and Esc mapped to them through AcceptButton and CancelButton. The
 * constructor styles the four controls, fills the read-only text box with the agreement and adds
 * the controls to the form. OnLayout then places them from the current client size each time
 * layout runs.
 */
namespace LowLevelFormat.App;

using System.Drawing;
using WinForms = System.Windows.Forms;
using Core;

internal sealed class EulaDialog : WinForms.Form
{
    /// <summary>
    /// Shared by both buttons so that their disabled text looks the same.
    /// </summary>
    private static readonly Color DisabledTextColor = Color.FromArgb(128, 140, 160);

    private readonly WinForms.TextBox agreementTextBox;
    private readonly ThemedButton acceptButton;
    private readonly ThemedButton declineButton;
    private readonly WinForms.Label introLabel;

    public EulaDialog()
    {
        // ReadOnly blocks edits but still lets the text be scrolled and selected; Multiline is
        // needed for the line breaks and the vertical scroll bar to take effect.
        this.agreementTextBox = new WinForms.TextBox
        {
            Multiline = true,
            ReadOnly = true,
            ScrollBars = WinForms.ScrollBars.Vertical,
            BorderStyle = WinForms.BorderStyle.FixedSingle,
            BackColor = Color.FromArgb(20, 23, 30),
            ForeColor = Color.FromArgb(238, 242, 247),
            Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point),
        };
        // Setting DialogResult makes a click close the dialog with OK when it is shown with
        // ShowDialog, so no click handler is needed.
        this.acceptButton = new ThemedButton
        {
            Text = "Accept",
            DialogResult = WinForms.DialogResult.OK,
            NormalBackColor = Color.FromArgb(56, 189, 248),
            HoverBackColor = Color.FromArgb(2, 132, 199),
            PressedBackColor = Color.FromArgb(3, 105, 161),
            DisabledBackColor = Color.FromArgb(19, 71, 92),
            NormalForeColor = Color.FromArgb(9, 13, 18),
            DisabledForeColor = DisabledTextColor,
            NormalBorderColor = Color.FromArgb(56, 189, 248),
            DisabledBorderColor = Color.FromArgb(35, 110, 141),
        };
        // Returns Cancel for the same reason; closing the window from the title bar under
        // ShowDialog also yields Cancel.
        this.declineButton = new ThemedButton
        {
            Text = "Decline",
            DialogResult = WinForms.DialogResult.Cancel,
            NormalBackColor = Color.FromArgb(27, 31, 40),
            HoverBackColor = Color.FromArgb(35, 40, 50),
            PressedBackColor = Color.FromArgb(28, 33, 43),
            DisabledBackColor = Color.FromArgb(27, 31, 40),
            NormalForeColor = Color.FromArgb(238, 242, 247),
            DisabledForeColor = DisabledTextColor,
            NormalBorderColor = Color.FromArgb(54, 61, 74),
            DisabledBorderColor = Color.FromArgb(54, 61, 74),
        };
        this.introLabel = new WinForms.Label
        {
            AutoSize = false,
            Text = $"Read and accept this license agreement to use {AppIdentity.ProductDisplayName}.",
            ForeColor = Color.FromArgb(238, 242, 247),
            BackColor = Color.FromArgb(11, 13, 18),
            Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point),
        };

        this.Text = "License Agreement";
        this.StartPosition = WinForms.FormStartPosition.CenterParent;
        // FixedDialog, with no minimize or maximize box, keeps the 760x520 client size set below,
        // so OnLayout normally works at that size.
        this.FormBorderStyle = WinForms.FormBorderStyle.FixedDialog;
        this.MinimizeBox = false;
        this.MaximizeBox = false;
        this.ShowInTaskbar = false;
        this.BackColor = Color.FromArgb(11, 13, 18);
        this.ForeColor = Color.FromArgb(238, 242, 247);
        this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
        this.ClientSize = new Size(760, 520);
        this.agreementTextBox.Text = BuildAgreementText();
        this.Controls.Add(this.introLabel);
        this.Controls.Add(this.agreementTextBox);
        this.Controls.Add(this.acceptButton);
        this.Controls.Add(this.declineButton);
        // Enter presses Accept and Esc presses Decline.
        this.AcceptButton = this.acceptButton;
        this.CancelButton = this.declineButton;
    }

    protected override void OnLayout(WinForms.LayoutEventArgs levent)
    {
        base.OnLayout(levent);
        // Worked at 760x520: the label spans x 14 to 746 and ends at y 38, so the text box starts
        // at y 48 and is 520 - 38 - 68 = 414 high, ending at 462.
        introLabel.SetBounds(14, 14, ClientSize.Width - 28, 24);
        agreementTextBox.SetBounds(14, introLabel.Bottom + 10, ClientSize.Width - 28, ClientSize.Height - introLabel.Bottom - 68);
        // The buttons share y 476 and end at 506, leaving 14 pixels below them and 14 above them
        // to the text box. Accept spans x 570 to 652 and Decline 662 to 744, a 10-pixel gap, so
        // both offsets must change together if the widths change.
        acceptButton.SetBounds(ClientSize.Width - 190, ClientSize.Height - 44, 82, 30);
        declineButton.SetBounds(ClientSize.Width - 98, ClientSize.Height - 44, 82, 30);
    }

    /// <summary>
    /// Joins the lines with Environment.NewLine, which is CRLF on Windows, because a multiline
    /// TextBox does not break lines on a bare "\n".
    /// </summary>
    private static string BuildAgreementText()
    {
        return AppIdentity.ProductDisplayName + " License Agreement" + Environment.NewLine + Environment.NewLine +
            "1. Grant of use" + Environment.NewLine +
            "This software is provided free of charge. You may use it for any lawful home, personal, educational, business, commercial, or internal organizational purpose." + Environment.NewLine + Environment.NewLine +
            "2. Redistribution" + Environment.NewLine +
            "You may copy and redistribute unmodified copies of this software." + Environment.NewLine + Environment.NewLine +
            "3. No warranty" + Environment.NewLine +
            "This software is provided \"as is\", without warranty of any kind, express or implied, including but not limited to merchantability, fitness for a particular purpose, and non-infringement." + Environment.NewLine + Environment.NewLine +
            "4. Limitation of liability" + Environment.NewLine +
            "In no event shall the authors or distributors be liable for any claim, damages, data loss, business interruption, forensic inconsistency, or other liability arising from the use of this software." + Environment.NewLine + Environment.NewLine +
            "5. User responsibility" + Environment.NewLine +
            "You are solely responsible for verifying the correctness, suitability, and safety of any acquisition or copy made with this software before relying on it." + Environment.NewLine + Environment.NewLine +
            "6. Acceptance" + Environment.NewLine +
            "By clicking Accept, you acknowledge that you have read this agreement and agree to its terms.";
    }
}
