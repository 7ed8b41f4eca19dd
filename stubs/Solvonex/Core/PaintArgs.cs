// Stand-in for Solvonex's PaintArgs (a Graphics plus the library's drawing calls) and DrawStringFormat.
using System.Drawing;
using Solvonex.Types;

namespace Solvonex.Classes
{
    public class PaintArgs
    {
        private Graphics m_Graphics;

        public PaintArgs(Graphics graphics)
        {
            m_Graphics = graphics;
        }

        public Graphics Graphics { get { return m_Graphics; } }

        /// <summary>Draws text in r, turned by rotation about r's centre (a turned text lies along r's height).</summary>
        public void DrawRotatedText(string text, Font font, Color color, Rectangle r, TextRotation rotation, DrawStringFormat format)
        {
            using (SolidBrush brush = new SolidBrush(color))
            using (StringFormat sf = format.ToStringFormat())
            {
                if (rotation == TextRotation.Normal)
                {
                    m_Graphics.DrawString(text, font, brush, r, sf);
                    return;
                }
                System.Drawing.Drawing2D.GraphicsState state = m_Graphics.Save();
                m_Graphics.TranslateTransform(r.Left + r.Width / 2f, r.Top + r.Height / 2f);
                m_Graphics.RotateTransform(rotation == TextRotation.Left ? -90 : 90);
                m_Graphics.DrawString(text, font, brush, new RectangleF(-r.Height / 2f, -r.Width / 2f, r.Height, r.Width), sf);
                m_Graphics.Restore(state);
            }
        }
    }

    public class DrawStringFormat
    {
        private StringAlignment m_Alignment = StringAlignment.Near;
        private StringAlignment m_LineAlignment = StringAlignment.Near;

        /// <summary>A new format each time, so callers may change it.</summary>
        public static DrawStringFormat GenericDefault { get { return new DrawStringFormat(); } }

        public StringAlignment Alignment { get { return m_Alignment; } set { m_Alignment = value; } }
        public StringAlignment LineAlignment { get { return m_LineAlignment; } set { m_LineAlignment = value; } }

        public StringFormat ToStringFormat()
        {
            StringFormat sf = new StringFormat(StringFormat.GenericDefault);
            sf.Alignment = m_Alignment;
            sf.LineAlignment = m_LineAlignment;
            return sf;
        }
    }
}
