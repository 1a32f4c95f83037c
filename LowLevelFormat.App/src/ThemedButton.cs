/*
 * A Button that paints itself from the colours its owner sets: the back colour follows the state
 * (disabled, pressed, hover, normal), the text is centred in the enabled or disabled fore colour,
 * and a one-pixel border is drawn inside the bounds. Clicks still go through Button, so a
 * DialogResult set on it closes the dialog.
 */
namespace LowLevelFormat.App;

using System.Drawing;
using WinForms = System.Windows.Forms;

internal sealed class ThemedButton : WinForms.Button
{
    private bool isHovered;
    private bool isPressed;

    public Color NormalBackColor { get; set; }

    public Color HoverBackColor { get; set; }

    public Color PressedBackColor { get; set; }

    public Color DisabledBackColor { get; set; }

    public Color NormalForeColor { get; set; }

    public Color DisabledForeColor { get; set; }

    public Color NormalBorderColor { get; set; }

    public Color DisabledBorderColor { get; set; }

    protected override void OnMouseEnter(EventArgs e)
    {
        this.isHovered = true;
        this.Invalidate();
        base.OnMouseEnter(e);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        this.isHovered = false;
        this.isPressed = false;
        this.Invalidate();
        base.OnMouseLeave(e);
    }

    protected override void OnMouseDown(WinForms.MouseEventArgs mevent)
    {
        this.isPressed = mevent.Button == WinForms.MouseButtons.Left;
        this.Invalidate();
        base.OnMouseDown(mevent);
    }

    protected override void OnMouseUp(WinForms.MouseEventArgs mevent)
    {
        this.isPressed = false;
        this.Invalidate();
        base.OnMouseUp(mevent);
    }

    protected override void OnPaint(WinForms.PaintEventArgs pevent)
    {
        var backColor = !this.Enabled ? this.DisabledBackColor
            : this.isPressed ? this.PressedBackColor
            : this.isHovered ? this.HoverBackColor
            : this.NormalBackColor;
        pevent.Graphics.Clear(backColor);
        WinForms.TextRenderer.DrawText(
            pevent.Graphics,
            this.Text,
            this.Font,
            this.ClientRectangle,
            this.Enabled ? this.NormalForeColor : this.DisabledForeColor,
            WinForms.TextFormatFlags.HorizontalCenter | WinForms.TextFormatFlags.VerticalCenter);
        using var borderPen = new Pen(this.Enabled ? this.NormalBorderColor : this.DisabledBorderColor);
        pevent.Graphics.DrawRectangle(borderPen, 0, 0, this.Width - 1, this.Height - 1);
    }
}
