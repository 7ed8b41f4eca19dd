/*
 * Drives PlotLayoutViewer through synthetic mouse events and direct calls to check the interactive
 * layout editor. A Setup fixture lays out one data view in a master and wraps it in a data-view
 * group with a Y axis. It registers three blocks with the viewer: the view against the master, the
 * view against the group, and the axis against the group. Tests then check cursor hints over the
 * axis block, dragging the axis to the view's right edge, which targets accept a drop, and that a
 * side block paints its name running downward.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Solvonex.Classes;
using Solvonex.Interfaces;
using Solvonex.Types;
using Xunit;

namespace Tests.Solvonex
{
    public class PlotLayoutViewerControlTests
    {
        // A data view "DV" with a Y axis docked to it on the left, shown in a viewer at design depths.
        class Setup
        {
            public PlotLayoutViewer Viewer = new PlotLayoutViewer();
            public PlotDataView View = new PlotDataView();
            public PlotYAxis Axis = new PlotYAxis();
            public PlotLayoutViewerControl GroupBlock, PanelBlock, AxisBlock;
            public PlotLayoutGroupMaster Master = new PlotLayoutGroupMaster();
            public PlotLayoutGroupDataView Group;

            public Setup()
            {
                View.Name = "DV";
                Axis.Name = "Y";
                Axis.DockDataViewName = "DV";
                Master.LayoutDesign = true;
                Master.Bounds = new Rectangle(0, 0, 300, 200);
                Master.Add(View);
                Group = new PlotLayoutGroupDataView(View);
                Group.LayoutDesign = true;
                Group.Add(Axis);
                PaintArgs p = new PaintArgs(Graphics.FromImage(new Bitmap(1, 1)));
                // The master must run first, because its Calculate gives View the bounds that then
                // size the group; the group's dock area then becomes the view's clip.
                Master.Calculate(p);
                Group.Bounds = View.Bounds;
                Group.Calculate(p);
                Group.UpdateChildrenBounds();
                View.BoundsClip = Group.BoundsDock;
                GroupBlock = Viewer.AddBlock(View, Master, true, false);
                PanelBlock = Viewer.AddBlock(View, Group, false, true);
                AxisBlock = Viewer.AddBlock(Axis, Group, false, false);
            }

            public void Mouse(string name, MouseButtons button, int x, int y)
            {
                // OnMouseMove, OnMouseDown and OnMouseUp are protected on Control, so reflection
                // invokes them on the viewer's first child with one click and no wheel delta; x
                // and y are in that child's coordinates.
                typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Viewer.Controls[0], new object[] { new MouseEventArgs(button, 1, x, y, 0) });
            }
        }

        [Fact]
        public void MouseMove_ShowsCursorHints()
        {
            Setup s = new Setup();
            // The axis block covers the left 12 columns over the full 200-pixel height.
            Assert.Equal(Rectangle.FromLTRB(0, 0, 12, 200), s.AxisBlock.Bounds);
            // A point two pixels below the block's top edge is expected to give a vertical resize
            // cursor, and a point mid-block the move cursor.
            s.Mouse("OnMouseMove", MouseButtons.None, 6, 2);
            Assert.Equal(Cursors.SizeNS, s.Viewer.Cursor);
            s.Mouse("OnMouseMove", MouseButtons.None, 6, 100);
            Assert.Equal(Cursors.SizeAll, s.Viewer.Cursor);
        }

        [Fact]
        public void Drag_AxisToRightEdgeOfDataView_DocksItRight()
        {
            Setup s = new Setup();
            // Pressing inside the axis block selects it, which shows as a yellow background.
            s.Mouse("OnMouseDown", MouseButtons.Left, 6, 100);
            Assert.Equal(Color.Yellow, s.AxisBlock.BackColor);
            // x=290 lies near the right edge of the 300-wide view, so the drag marker proposes
            // Right.
            s.Mouse("OnMouseMove", MouseButtons.Left, 290, 100);
            Assert.True(s.Viewer.DragControl.Visible);
            Assert.Equal(AlignmentQuadSide.Right, s.Viewer.DragControl.NewDockSide);
            // Releasing changes the axis's DockSide but leaves it docked to the same view, and
            // ends the drag state.
            s.Mouse("OnMouseUp", MouseButtons.Left, 290, 100);
            Assert.Equal(AlignmentQuadSide.Right, s.Axis.DockSide);
            Assert.Equal("DV", s.Axis.DockDataViewName);
            Assert.False(s.AxisBlock.IsMouseActive);
            Assert.False(s.Viewer.DragControl.Visible);
        }

        static bool Accepts(PlotLayoutViewerControl target, PlotLayoutBase dragged, int x, int y)
        {
            // Sets up the drag state that a mouse-down would set, with the target block itself as
            // drop target. It then asks whether a drop at x,y is allowed, passing null as the
            // first argument.
            target.DragObject = dragged;
            target.DropObject = target.PlotObject;
            target.DropControl = target;
            return target.CanAcceptDrop(null, x, y);
        }

        [Fact]
        public void CanAcceptDrop_FollowsDockRules()
        {
            Setup s = new Setup();
            // Only the group-level view block accepts the axis at its right edge. The master-level
            // block refuses it, as do an axis block receiving a data view and the axis dropped on
            // itself.
            Assert.True(Accepts(s.PanelBlock, s.Axis, 290, 100));
            Assert.False(Accepts(s.GroupBlock, s.Axis, 6, 100));
            Assert.False(Accepts(s.AxisBlock, s.View, 6, 100));
            Assert.False(Accepts(s.AxisBlock, s.Axis, 6, 100));
        }

        [Fact]
        public void DoPaint_DrawsNameRotatedForSideBlock()
        {
            Setup s = new Setup();
            // Enlarging the block to 120 square gives a long name room in either direction.
            s.AxisBlock.Bounds = new Rectangle(0, 0, 120, 120);
            s.Axis.Name = "YAxisName";
            Bitmap bitmap = new Bitmap(120, 120);
            // OnPaint is called through the ISubControlBase interface and draws onto a bitmap
            // rather than a window.
            using (Graphics g = Graphics.FromImage(bitmap)) ((ISubControlBase)s.AxisBlock).OnPaint(new PaintArgs(g));
            Rectangle inner = s.AxisBlock.InnerRectangle;
            int left = int.MaxValue, right = -1, top = int.MaxValue, bottom = -1;
            for (int x = inner.Left; x < inner.Right; x++)
                for (int y = inner.Top; y < inner.Bottom; y++)
                    if (bitmap.GetPixel(x, y).GetBrightness() < 0.4f)
                    {
                        left = System.Math.Min(left, x); right = System.Math.Max(right, x);
                        top = System.Math.Min(top, y); bottom = System.Math.Max(bottom, y);
                    }
            // A box more than twice as tall as it is wide means the name was drawn rotated.
            Assert.True(bottom - top > 2 * (right - left), "text runs down the block");
        }
    }
}
