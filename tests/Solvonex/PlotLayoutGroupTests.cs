/*
 * Checks the plot layout engine by building items with a name, dock side and dock order. Each test
 * adds them to a master or data-view group of fixed pixel size, runs Calculate against the
 * Graphics of a one-pixel bitmap, and compares the resulting rectangles with hand-worked values.
 * The master tests cover splitting free height among stacked data views, items with equal
 * DockOrder sharing one slot, and how CompactQuadLists renumbers orders. The group tests cover
 * axes laid around a single data view.
 */
using System.Drawing;
using Solvonex.Classes;
using Solvonex.Types;
using Xunit;

namespace Tests.Solvonex
{
    public class PlotLayoutGroupTests
    {
        /// <summary>
        /// Calculate needs a PaintArgs, and a one-pixel bitmap supplies a Graphics without any
        /// window.
        /// </summary>
        static PaintArgs Paint()
        {
            return new PaintArgs(Graphics.FromImage(new Bitmap(1, 1)));
        }

        /// <summary>
        /// The new() constraint lets this one helper build any layout item type with its name, dock
        /// side and order preset.
        /// </summary>
        static T Item<T>(string name, AlignmentQuadSide side, int order) where T : PlotLayoutBase, new()
        {
            T item = new T();
            item.Name = name;
            item.DockSide = side;
            item.DockOrder = order;
            return item;
        }

        // Design layout: every non-data-view item is BlockSize (12) deep with no margin.
        static PlotLayoutGroupMaster Master(int height, params PlotLayoutBase[] items)
        {
            PlotLayoutGroupMaster master = new PlotLayoutGroupMaster();
            master.LayoutDesign = true;
            // Width is fixed at 200 so only the height varies between tests; every item is added
            // before the single Calculate call that positions them.
            master.Bounds = new Rectangle(0, 0, 200, height);
            foreach (PlotLayoutBase item in items) master.Add(item);
            master.Calculate(Paint());
            return master;
        }

        [Fact]
        public void MasterCalculate_SharesAreaAmongDataViewsAndAxes()
        {
            // On the Bottom side a larger DockOrder lies further down: X (order 2) ends up at the
            // bottom, DV2 (order 1) above it and DV1 (order 0) at the top.
            PlotDataView view1 = Item<PlotDataView>("DV1", AlignmentQuadSide.Bottom, 0);
            PlotDataView view2 = Item<PlotDataView>("DV2", AlignmentQuadSide.Bottom, 1);
            PlotXAxis x = Item<PlotXAxis>("X", AlignmentQuadSide.Bottom, 2);
            PlotYAxis y = Item<PlotYAxis>("Y", AlignmentQuadSide.Left, 0);
            Master(101, view1, view2, x, y);
            // 101 - 12 = 89 free: 44 each, the remainder pixel goes to the first view in the list.
            Assert.Equal(Rectangle.FromLTRB(0, 89, 200, 101), x.Bounds);
            // The Y axis takes columns 0–12, so both views start at x=12; DV2 is expected to be 45
            // rows high (44–89) and DV1 44 rows (0–44).
            Assert.Equal(Rectangle.FromLTRB(12, 44, 200, 89), view2.Bounds);
            Assert.Equal(Rectangle.FromLTRB(12, 0, 200, 44), view1.Bounds);
            // The Y axis is expected to run from -1 down to 89, the top of the X axis, so it stops
            // above the bottom strip.
            Assert.Equal(Rectangle.FromLTRB(0, -1, 12, 89), y.Bounds);
        }

        [Fact]
        public void MasterCalculate_EvenShareLeavesNoOverflow()
        {
            PlotDataView view1 = Item<PlotDataView>("DV1", AlignmentQuadSide.Bottom, 0);
            PlotDataView view2 = Item<PlotDataView>("DV2", AlignmentQuadSide.Bottom, 1);
            PlotXAxis x = Item<PlotXAxis>("X", AlignmentQuadSide.Bottom, 2);
            Master(100, view1, view2, x);
            // 88 free divides evenly: no extra pixel may push the top view out of the area.
            Assert.Equal(Rectangle.FromLTRB(0, 0, 200, 44), view1.Bounds);
            // With no Y axis both views span the full 200 width, and the X axis takes rows 88–100.
            Assert.Equal(Rectangle.FromLTRB(0, 44, 200, 88), view2.Bounds);
        }

        [Fact]
        public void MasterCalculate_ItemsSharingASlotLieInIt()
        {
            // Side stacks beside a vertical data view: A and B share the inner right slot.
            PlotYAxis a = Item<PlotYAxis>("A", AlignmentQuadSide.Right, 0);
            PlotYAxis b = Item<PlotYAxis>("B", AlignmentQuadSide.Right, 0);
            PlotYAxis c = Item<PlotYAxis>("C", AlignmentQuadSide.Right, 1);
            Master(100, Item<PlotDataView>("DV", AlignmentQuadSide.Bottom, 0), a, b, c);
            // C (order 1) lies outermost at 188–200, while A and B (order 0) together take one
            // 12-wide slot inside it, so B sits at 176–188 rather than two slots deep.
            Assert.Equal(Rectangle.FromLTRB(176, -1, 188, 100), b.Bounds);
            Assert.Equal(Rectangle.FromLTRB(188, -1, 200, 100), c.Bounds);
            // The horizontal stack: L and M share the outer left slot, the data view follows.
            PlotYAxis l = Item<PlotYAxis>("L", AlignmentQuadSide.Left, 1);
            PlotYAxis m = Item<PlotYAxis>("M", AlignmentQuadSide.Left, 1);
            PlotDataView view = Item<PlotDataView>("DV", AlignmentQuadSide.Left, 0);
            Master(100, l, m, view);
            // L and M overlap in one slot starting at 0, so the data view begins at 12, not 24.
            Assert.Equal(0, m.Bounds.Left);
            Assert.Equal(Rectangle.FromLTRB(12, 0, 200, 100), view.Bounds);
        }

        [Fact]
        public void CompactQuadLists_RenumbersDockOrders()
        {
            PlotYAxis a = Item<PlotYAxis>("A", AlignmentQuadSide.Left, 12);
            PlotYAxis b = Item<PlotYAxis>("B", AlignmentQuadSide.Left, 3);
            PlotYAxis c = Item<PlotYAxis>("C", AlignmentQuadSide.Left, 7);
            PlotYAxis d = Item<PlotYAxis>("D", AlignmentQuadSide.Left, 3);
            PlotLayoutGroupMaster master = new PlotLayoutGroupMaster();
            foreach (PlotLayoutBase item in new PlotLayoutBase[] { a, b, c, d }) master.Add(item);
            // No Calculate is needed here. Orders are ranked among the distinct values on the
            // side, so 3→0, 7→1 and 12→2, and both items at 3 get 0, which keeps them sharing a
            // slot.
            master.CompactQuadLists();
            Assert.Equal(new[] { 2, 0, 1, 0 }, new[] { a.DockOrder, b.DockOrder, c.DockOrder, d.DockOrder });
        }

        static PlotLayoutGroupDataView Group(params PlotLayoutBase[] items)
        {
            // The group is built around its own data view, which is not among the added items.
            PlotDataView view = Item<PlotDataView>("DV", AlignmentQuadSide.Bottom, 0);
            PlotLayoutGroupDataView group = new PlotLayoutGroupDataView(view);
            group.LayoutDesign = true;
            group.Bounds = new Rectangle(0, 0, 300, 200);
            foreach (PlotLayoutBase item in items) group.Add(item);
            // Child bounds are read only after Calculate and then UpdateChildrenBounds, in that
            // order.
            group.Calculate(Paint());
            group.UpdateChildrenBounds();
            return group;
        }

        [Fact]
        public void DataViewGroup_LaysAxesAroundDataView()
        {
            PlotYAxis y0 = Item<PlotYAxis>("Y0", AlignmentQuadSide.Left, 0);
            PlotYAxis y1 = Item<PlotYAxis>("Y1", AlignmentQuadSide.Left, 1);
            PlotXAxis x = Item<PlotXAxis>("X", AlignmentQuadSide.Bottom, 0);
            // The items are passed out of DockOrder order, and the expected rectangles follow
            // DockOrder alone.
            PlotLayoutGroupDataView group = Group(y1, x, y0);
            // Two 12-wide left axes and one 12-deep bottom axis shrink the 300×200 area to x
            // 24–300 and y 0–188.
            Assert.Equal(Rectangle.FromLTRB(24, 0, 300, 188), group.BoundsDock);
            Assert.Equal(Rectangle.FromLTRB(12, 0, 24, 188), y0.Bounds);
            Assert.Equal(Rectangle.FromLTRB(0, 0, 12, 188), y1.Bounds);
            // The bottom axis spans only the dock area's width, 24–300, not the corner under the
            // left axes.
            Assert.Equal(Rectangle.FromLTRB(24, 188, 300, 200), x.Bounds);
        }

        [Fact]
        public void DataViewGroup_StackedInnerAxesCountOnceInClip()
        {
            PlotXAxis a = Item<PlotXAxis>("A", AlignmentQuadSide.Top, 0);
            PlotXAxis b = Item<PlotXAxis>("B", AlignmentQuadSide.Top, 0);
            PlotLayoutGroupDataView group = Group(a, b);
            // A and B share order 0 on Top, so the dock area moves down one 12-pixel slot, not 24,
            // while the clip rectangle keeps its top at 0.
            Assert.Equal(12, group.BoundsDock.Top);
            Assert.Equal(0, group.BoundsClip.Top);
        }
    }
}
