// Stand-in for Solvonex's editor plug-in base (PlugInStandard: one page of the property editor) and
// its editor controls: EditBox (edits the property named PropertyName) and FocusLabel (a label that
// moves the focus to its FocusControl when clicked).
using System;
using System.Windows.Forms;

namespace Solvonex.Design.Plugin
{
    public class PlugInStandard : UserControl
    {
    }
}

namespace Solvonex.Design.Plugin.EditorControls
{
    public class EditBox : TextBox
    {
        private string m_PropertyName;
        private int m_Loading;

        public string PropertyName { get { return m_PropertyName; } set { m_PropertyName = value; } }
        public bool Loading { get { return m_Loading > 0; } }
        public void LoadingBegin() { m_Loading++; }
        public void LoadingEnd() { m_Loading--; }
    }

    public class FocusLabel : Label
    {
        private Control m_FocusControl;
        private int m_Loading;

        public Control FocusControl { get { return m_FocusControl; } set { m_FocusControl = value; } }
        public bool Loading { get { return m_Loading > 0; } }
        public void LoadingBegin() { m_Loading++; }
        public void LoadingEnd() { m_Loading--; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (m_FocusControl != null) m_FocusControl.Focus();
        }
    }
}
