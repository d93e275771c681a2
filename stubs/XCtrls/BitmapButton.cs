// Stand-in for the XCtrls control library, which can't be had here: its BitmapButton, with the
// members that MelsatiaSkypeControl sets, painting its state images, text, background and border.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace XCtrls
{
    public class BitmapButton : Button
    {
        bool m_bMouseOver = false;
        bool m_bPressed = false;

        public Image ImageNormal { get; set; }
        public Image ImageInactive { get; set; }
        public Image ImagePressed { get; set; }
        public Image ImageMouseOver { get; set; }
        public Image ImageFocused { get; set; }
        public bool StretchImage { get; set; }
        public bool UseGradientBackground { get; set; }
        public Color BorderColor { get; set; }
        public bool BorderOnlyOnMouseOver { get; set; }

        // Kept as set; this stand-in draws no image border, shadows, inner borders, focus
        // rectangle or pressed offset.
        public Color ImageBorderColor { get; set; }
        public bool ImageBorderEnabled { get; set; }
        public bool ImageDropShadow { get; set; }
        public bool TextDropShadow { get; set; }
        public Color InnerBorderColor { get; set; }
        public Color InnerBorderColor_Focus { get; set; }
        public Color InnerBorderColor_MouseOver { get; set; }
        public bool FocusRectangleEnabled { get; set; }
        public bool OffsetPressedContent { get; set; }
        public new int Padding { get; set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            m_bMouseOver = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            m_bMouseOver = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_bPressed = true;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            m_bPressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// The image for the current state; a state without its own image shows ImageNormal.
        /// </summary>
        Image CurrentImage
        {
            get
            {
                Image img = null;
                if (!Enabled)
                    img = ImageInactive;
                else if (m_bPressed)
                    img = ImagePressed;
                else if (m_bMouseOver)
                    img = ImageMouseOver;
                else if (Focused)
                    img = ImageFocused;
                return img ?? ImageNormal;
            }
        }

        /// <summary>
        /// Places an item of the given size in the rectangle at a ContentAlignment.
        /// </summary>
        static Point Align(Rectangle rect, Size size, ContentAlignment align)
        {
            int a = (int)align;
            int x = rect.X;
            int y = rect.Y;
            if ((a & 0x222) != 0)
                x += (rect.Width - size.Width) / 2;
            else if ((a & 0x444) != 0)
                x += rect.Width - size.Width;
            if ((a & 0x070) != 0)
                y += (rect.Height - size.Height) / 2;
            else if ((a & 0x700) != 0)
                y += rect.Height - size.Height;
            return new Point(x, y);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = ClientRectangle;
            // Without a gradient the background is BackColor, which OnPaintBackground has drawn.
            if (UseGradientBackground && rect.Width > 0 && rect.Height > 0)
                using (LinearGradientBrush brush = new LinearGradientBrush(rect, SystemColors.ControlLightLight, SystemColors.ControlDark, LinearGradientMode.Vertical))
                    g.FillRectangle(brush, rect);
            Image img = CurrentImage;
            if (img != null && StretchImage)
                g.DrawImage(img, rect);
            else if (img != null)
                g.DrawImage(img, new Rectangle(Align(rect, img.Size, ImageAlign), img.Size));
            if (Text.Length > 0)
                using (SolidBrush brush = new SolidBrush(ForeColor))
                    g.DrawString(Text, Font, brush, Align(rect, Size.Ceiling(g.MeasureString(Text, Font)), TextAlign));
            if (!BorderOnlyOnMouseOver || m_bMouseOver)
                using (Pen pen = new Pen(BorderColor))
                    g.DrawRectangle(pen, 0, 0, rect.Width - 1, rect.Height - 1);
        }
    }
}
