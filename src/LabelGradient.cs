using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenleNix
{
    /// <summary>
    /// A header label: its background is a linear gradient from GradientColorOne to
    /// GradientColorTwo, framed by a 3D border, with the text drawn at TextAlign.
    /// </summary>
    public class LabelGradient : Label
    {
        Color m_clrGradientColorOne = Color.White;
        Color m_clrGradientColorTwo = Color.White;
        LinearGradientMode m_gradientMode = LinearGradientMode.Vertical;
        Border3DStyle m_borderStyle = Border3DStyle.Adjust;

        public Color GradientColorOne
        {
            get
            {
                return m_clrGradientColorOne;
            }
            set
            {
                m_clrGradientColorOne = value;
                Invalidate();
            }
        }

        public Color GradientColorTwo
        {
            get
            {
                return m_clrGradientColorTwo;
            }
            set
            {
                m_clrGradientColorTwo = value;
                Invalidate();
            }
        }

        public LinearGradientMode GradientMode
        {
            get
            {
                return m_gradientMode;
            }
            set
            {
                m_gradientMode = value;
                Invalidate();
            }
        }

        public new Border3DStyle BorderStyle
        {
            get
            {
                return m_borderStyle;
            }
            set
            {
                m_borderStyle = value;
                Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // A gradient brush needs an area, so an empty label paints nothing.
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, m_clrGradientColorOne, m_clrGradientColorTwo, m_gradientMode))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // ContentAlignment keeps one bit per cell: 0x111 the left column, 0x222 the centre,
            // 0x444 the right; 0x007 the top row, 0x070 the middle, 0x700 the bottom.
            int Align = (int)TextAlign;
            using (StringFormat fmt = new StringFormat())
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                fmt.Alignment = (Align & 0x444) != 0 ? StringAlignment.Far : ((Align & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Near);
                fmt.LineAlignment = (Align & 0x700) != 0 ? StringAlignment.Far : ((Align & 0x070) != 0 ? StringAlignment.Center : StringAlignment.Near);
                e.Graphics.DrawString(Text, Font, brush, ClientRectangle, fmt);
            }
            ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, m_borderStyle);
        }
    }
}
