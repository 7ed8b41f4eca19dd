// Stand-in for Solvonex's ControlBase: the library's control base, here a UserControl that hosts
// window-less sub controls (SubControlBase): it paints them in order and routes the mouse to them.
// A left press goes to the topmost sub control under the pointer, which then gets every move until
// the release; the release calls its mouse-up and clears its IsMouseActive.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Solvonex.Interfaces;

namespace Solvonex.Classes
{
    public class ControlBase : UserControl, IComponentBase
    {
        private List<SubControlBase> m_SubControls = new List<SubControlBase>();
        private SubControlBase m_MouseControl;
        private SubControlBase m_FocusedControl;

        public ControlBase()
        {
            DoubleBuffered = true;
        }

        public IList<SubControlBase> SubControls { get { return m_SubControls; } }

        public void AddSubControl(SubControlBase value)
        {
            value.Host = this;
            m_SubControls.Add(value);
        }

        public void RemoveSubControl(SubControlBase value)
        {
            m_SubControls.Remove(value);
            if (m_MouseControl == value) m_MouseControl = null;
            if (m_FocusedControl == value) m_FocusedControl = null;
        }

        private SubControlBase HitSubControl(int x, int y)
        {
            for (int i = m_SubControls.Count - 1; i >= 0; i--)
            {
                if (m_SubControls[i].Visible && m_SubControls[i].Bounds.Contains(x, y)) return m_SubControls[i];
            }
            return null;
        }

        internal void FocusSubControl(SubControlBase value)
        {
            if (m_FocusedControl == value) return;
            SubControlBase old = m_FocusedControl;
            m_FocusedControl = value;
            Focus();
            if (old != null) old.DoLostFocus(new LostFocusEventArgs());
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PaintArgs p = new PaintArgs(e.Graphics);
            foreach (ISubControlBase item in m_SubControls.ToArray()) item.OnPaint(p);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            m_MouseControl = HitSubControl(e.X, e.Y);
            if (m_MouseControl != null) m_MouseControl.DoMouseLeft(e);
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            SubControlBase target = m_MouseControl != null ? m_MouseControl : HitSubControl(e.X, e.Y);
            if (target != null) target.DoMouseMove(e);
            if (m_MouseControl != null) Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            SubControlBase target = m_MouseControl;
            m_MouseControl = null;
            if (target != null) target.DoMouseUp(e);
            Invalidate();
        }
    }

    public class LostFocusEventArgs : System.EventArgs
    {
    }
}
