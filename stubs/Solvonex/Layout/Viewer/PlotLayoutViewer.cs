// Stand-in for Solvonex's PlotLayoutViewer: the layout editor window. It shows one
// PlotLayoutViewerControl block per plot item, keeps the shared drag indicator (DragControl), finds
// the block under the pointer while a block is dragged, and on the drop applies the indicator's
// NewDockList / NewDockOrder / NewDragSide to the dragged item. The owner lays the plot out again on
// LayoutChanged (after a drop or a resize). Compiled into 019's assembly, since it uses 019's types.
using System;
using System.Drawing;
using System.Windows.Forms;
using Solvonex.Types;

namespace Solvonex.Classes
{
    public class PlotLayoutViewer : Form
    {
        private const int InsideMargin = 8;

        private ControlBase m_Surface;
        private PlotLayoutViewerControl m_DragControl;
        private PlotLayoutViewerControlCollection m_Blocks;
        private PlotLayoutViewerControl m_DragSource;

        /// <summary>Raised when the layout must be calculated again: on load, after a drop and on resize.</summary>
        public event EventHandler LayoutChanged;

        public PlotLayoutViewer()
        {
            Text = "Plot Layout Viewer";
            ClientSize = new Size(640, 480);
            m_Blocks = new PlotLayoutViewerControlCollection();
            m_Surface = new ControlBase();
            m_Surface.Dock = DockStyle.Fill;
            m_Surface.BackColor = SystemColors.AppWorkspace;
            m_Surface.Resize += delegate { OnLayoutChanged(); };
            Controls.Add(m_Surface);
            m_DragControl = new PlotLayoutViewerControl();
            m_DragControl.ViewerForm = this;
            m_DragControl.IsDragControl = true;
            m_DragControl.BackColor = Color.LightSkyBlue;
            m_DragControl.Visible = false;
            m_Surface.AddSubControl(m_DragControl);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            OnLayoutChanged();
        }

        public PlotLayoutViewerControl DragControl { get { return m_DragControl; } }

        public PlotLayoutViewerControlCollection Blocks { get { return m_Blocks; } }

        /// <summary>The area the plot is laid out in, in the coordinates of the blocks.</summary>
        public Rectangle InsideRectangle
        {
            get
            {
                Rectangle r = m_Surface.ClientRectangle;
                r.Inflate(-InsideMargin, -InsideMargin);
                return r;
            }
        }

        /// <summary>
        /// Adds a block for value, placed in group. A data view panel follows the item's clip bounds
        /// (its data area); every other block follows its bounds.
        /// </summary>
        public PlotLayoutViewerControl AddBlock(PlotLayoutBase value, PlotLayoutGroup group, bool dataViewGroup, bool dataViewPanel)
        {
            PlotLayoutViewerControl block = new PlotLayoutViewerControl();
            block.ViewerForm = this;
            block.PlotObject = value;
            block.ParentGroup = group;
            block.DataViewGroup = dataViewGroup;
            block.DataViewPanel = dataViewPanel;
            if (dataViewGroup) block.BackColor = SystemColors.ControlDark;
            else if (dataViewPanel) block.BackColor = Color.White;
            if (dataViewPanel)
            {
                value.BoundsClipChanged += block.SetBounds;
                block.Bounds = value.BoundsClip;
            }
            else
            {
                value.BoundsChanged += block.SetBounds;
                block.Bounds = value.Bounds;
            }
            m_Blocks.Add(block);
            m_Surface.AddSubControl(block);
            // the drag indicator stays on top
            m_Surface.RemoveSubControl(m_DragControl);
            m_Surface.AddSubControl(m_DragControl);
            m_Surface.Invalidate();
            return block;
        }

        public void ClearBlocks()
        {
            foreach (PlotLayoutViewerControl block in m_Blocks)
            {
                block.DisconnectBoundsUpdates();
                m_Surface.RemoveSubControl(block);
            }
            m_Blocks.Clear();
            m_Surface.Invalidate();
        }

        public void DoDragStart(PlotLayoutViewerControl value)
        {
            m_DragSource = value;
            value.DropControl = null;
            m_DragControl.PlotObject = value.PlotObject;
            m_DragControl.Visible = false;
        }

        /// <summary>Asks the block under (x, y) whether it takes the dragged item; shows the indicator if so.</summary>
        public void DoDragOver(int x, int y)
        {
            if (m_DragSource == null) return;
            PlotLayoutViewerControl target = null;
            for (int i = m_Blocks.Count - 1; i >= 0; i--)
            {
                if (m_Blocks[i].Bounds.Contains(x, y)) { target = m_Blocks[i]; break; }
            }
            bool accept = false;
            if (target != null)
            {
                target.DragObject = m_DragSource.PlotObject;
                target.DropObject = target.PlotObject;
                target.DropControl = target;
                accept = target.CanAcceptDrop(m_DragSource, x, y);
            }
            m_DragSource.DropControl = accept ? target : null;
            m_DragControl.Visible = accept;
            Cursor = accept ? Cursors.SizeAll : Cursors.No;
            m_Surface.Invalidate();
        }

        /// <summary>
        /// Moves the dragged item where the indicator says: the side of NewDockList in the drop
        /// block's group, at NewDockOrder (Lower: inside the items of that order, Higher: outside
        /// them, Stack/StackSwap: with them), docked to that group's data view if it has one.
        /// </summary>
        public void DoDragDrop(PlotLayoutViewerControl dragControl, PlotLayoutViewerControl dropControl)
        {
            PlotLayoutViewerControl source = m_DragSource;
            m_DragSource = null;
            m_DragControl.Visible = false;
            Cursor = Cursors.Default;
            if (source != null) source.DropControl = null;
            if (source == null || dropControl == null)
            {
                m_Surface.Invalidate();
                return;
            }
            PlotLayoutBase item = source.PlotObject;
            PlotLayoutGroup group = dropControl.ParentGroup;
            PlotLayoutBaseCollection list = dragControl.NewDockList;
            int order = dragControl.NewDockOrder;
            if (dragControl.NewDragSide == PlotLayoutDragSide.Higher || dragControl.NewDragSide == PlotLayoutDragSide.Lower)
            {
                if (dragControl.NewDragSide == PlotLayoutDragSide.Higher) order++;
                foreach (PlotLayoutBase other in list) if (other != item && other.DockOrder >= order) other.DockOrder++;
            }
            item.DockOrder = order;
            if (list == group.ListLeft) item.DockSide = AlignmentQuadSide.Left;
            else if (list == group.ListRight) item.DockSide = AlignmentQuadSide.Right;
            else if (list == group.ListTop) item.DockSide = AlignmentQuadSide.Top;
            else item.DockSide = AlignmentQuadSide.Bottom;
            PlotLayoutDockableDataView dockable = item as PlotLayoutDockableDataView;
            PlotLayoutGroupDataView dataViewGroup = group as PlotLayoutGroupDataView;
            if (dockable != null) dockable.DockDataViewName = dataViewGroup != null ? dataViewGroup.DataView.Name : "";
            OnLayoutChanged();
        }

        private void OnLayoutChanged()
        {
            if (LayoutChanged != null) LayoutChanged(this, EventArgs.Empty);
            m_Surface.Invalidate();
        }
    }
}
