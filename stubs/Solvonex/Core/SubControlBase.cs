// Stand-in for Solvonex's SubControlBase: a window-less control inside a ControlBase, with bounds,
// colours, an etched border, focus and the mouse hooks its subclasses override. Coordinates are the host's.
using System.Drawing;
using System.Windows.Forms;
using Solvonex.Interfaces;
using Solvonex.Types;

namespace Solvonex.Classes
{
    public class SubControlBase : ISubControlBase
    {
        private ControlBase m_Host;
        private Rectangle m_Bounds;
        private bool m_Visible = true;
        private bool m_IsMouseActive;
        private Color m_BackColor;
        private Color m_ForeColor;
        private Font m_Font;
        private Border m_Border;

        /// <summary>Creates the parts, then sets the defaults; a subclass constructor calls it.</summary>
        protected void DoCreate()
        {
            CreateObjects();
            SetDefaults();
        }

        protected virtual void CreateObjects()
        {
            m_Border = new Border();
        }

        protected virtual void SetDefaults()
        {
            m_BackColor = SystemColors.Control;
            m_ForeColor = SystemColors.ControlText;
            m_Font = Control.DefaultFont;
        }

        public ControlBase Host { get { return m_Host; } set { m_Host = value; } }
        public Border Border { get { return m_Border; } }
        public Color BackColor { get { return m_BackColor; } set { m_BackColor = value; } }
        public Color ForeColor { get { return m_ForeColor; } set { m_ForeColor = value; } }
        public Font Font { get { return m_Font; } set { m_Font = value; } }
        public bool Visible { get { return m_Visible; } set { m_Visible = value; } }

        /// <summary>True from a left press until the host routes the release.</summary>
        public bool IsMouseActive { get { return m_IsMouseActive; } set { m_IsMouseActive = value; } }

        public Rectangle Bounds { get { return m_Bounds; } set { m_Bounds = value; } }
        public int Left { get { return m_Bounds.Left; } }
        public int Top { get { return m_Bounds.Top; } }
        public int Right { get { return m_Bounds.Right; } }
        public int Bottom { get { return m_Bounds.Bottom; } }
        public int Width { get { return m_Bounds.Width; } }
        public int Height { get { return m_Bounds.Height; } }

        /// <summary>Bounds less the border's margin and thickness.</summary>
        public Rectangle InnerRectangle
        {
            get
            {
                Rectangle r = m_Bounds;
                int d = m_Border.Margin + m_Border.ThicknessDesired;
                r.Inflate(-d, -d);
                return r;
            }
        }

        public void Focus()
        {
            if (m_Host != null) m_Host.FocusSubControl(this);
        }

        internal void DoMouseLeft(MouseEventArgs e) { InternalOnMouseLeft(e, true); }
        internal void DoMouseMove(MouseEventArgs e) { InternalOnMouseMove(e); }
        internal void DoLostFocus(LostFocusEventArgs e) { InternalOnLostFocus(e); }

        internal void DoMouseUp(MouseEventArgs e)
        {
            InternalOnMouseUp(e);
            m_IsMouseActive = false;
        }

        protected virtual void InternalOnMouseLeft(MouseEventArgs e, bool shouldFocus) { }
        protected virtual void InternalOnMouseMove(MouseEventArgs e) { }
        protected virtual void InternalOnMouseUp(MouseEventArgs e) { }
        protected virtual void InternalOnLostFocus(LostFocusEventArgs e) { }
        protected virtual void DoPaint(PaintArgs p) { }

        /// <summary>Fills the back colour, draws the border, then the subclass's DoPaint.</summary>
        public void OnPaint(PaintArgs p)
        {
            if (!m_Visible || m_Bounds.Width <= 0 || m_Bounds.Height <= 0) return;
            using (SolidBrush brush = new SolidBrush(m_BackColor)) p.Graphics.FillRectangle(brush, m_Bounds);
            m_Border.Draw(p, m_Bounds);
            DoPaint(p);
        }
    }

    public class Border
    {
        private BorderStyleControl m_Style;
        private int m_Margin;
        private int m_ThicknessDesired;
        private Color m_Color = Color.Empty;

        public BorderStyleControl Style { get { return m_Style; } set { m_Style = value; } }
        public int Margin { get { return m_Margin; } set { m_Margin = value; } }
        public int ThicknessDesired { get { return m_ThicknessDesired; } set { m_ThicknessDesired = value; } }

        /// <summary>Empty draws the style's own colours; any other colour fills the border band.</summary>
        public Color Color { get { return m_Color; } set { m_Color = value; } }

        public void Draw(PaintArgs p, Rectangle bounds)
        {
            if (m_Style == BorderStyleControl.None || m_ThicknessDesired <= 0) return;
            Rectangle r = bounds;
            r.Inflate(-m_Margin, -m_Margin);
            if (m_Color.IsEmpty)
            {
                ControlPaint.DrawBorder3D(p.Graphics, r, Border3DStyle.Etched);
                return;
            }
            using (Pen pen = new Pen(m_Color, m_ThicknessDesired))
            {
                pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                p.Graphics.DrawRectangle(pen, r);
            }
        }
    }
}
