/*
 * Draws a caption strip entirely by hand. Each property setter invalidates the control, and
 * OnPaint repaints the whole client area from the four stored values, so the strip has no child
 * controls.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PELNERIX.CommonControls.Views
{
    /// <summary>
    /// Title bar of a view: an image and a bold caption over a gradient from NonHighlightLight to
    /// NonHighlightDark.
    /// </summary>
    public class TitleControl : UserControl
    {
        private Image _image;
        private string _titleText = string.Empty;
        private Color _nonHighlightDark = SystemColors.ControlDark;
        private Color _nonHighlightLight = SystemColors.ControlLight;

        public TitleControl()
        {
            // Double buffering avoids the flicker of painting the gradient and then the text in
            // separate passes. ResizeRedraw repaints everything on resize because the gradient
            // spans the full height.
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            this.Font = new Font(SystemFonts.CaptionFont, FontStyle.Bold);
        }

        public Image Image
        {
            get { return _image; }
            set { _image = value; Invalidate(); }
        }

        public string TitleText
        {
            get { return _titleText; }
            set { _titleText = value; Invalidate(); }
        }

        public Color NonHighlightDark
        {
            get { return _nonHighlightDark; }
            set { _nonHighlightDark = value; Invalidate(); }
        }

        public Color NonHighlightLight
        {
            get { return _nonHighlightLight; }
            set { _nonHighlightLight = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = this.ClientRectangle;
            // An empty rectangle is skipped before a gradient brush is built on it, since a
            // LinearGradientBrush cannot be created with zero width or height.
            if (rect.Width < 1 || rect.Height < 1) return;
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, _nonHighlightLight, _nonHighlightDark, LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(brush, rect);
            int textLeft = 4;
            if (_image != null)
            {
                // The image is always scaled to 16x16 and centred vertically. In a 25-pixel-high
                // bar, (25 - 16) / 2 = 4 is the top offset. The text then starts at 24, leaving a
                // 4-pixel gap after the icon.
                e.Graphics.DrawImage(_image, 4, (rect.Height - 16) / 2, 16, 16);
                textLeft = 24;
            }
            // The caption is centred vertically and cut with an ellipsis when it is wider than the
            // space right of the icon.
            TextRenderer.DrawText(e.Graphics, _titleText, this.Font, new Rectangle(textLeft, 0, rect.Width - textLeft, rect.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
