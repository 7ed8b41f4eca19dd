// Example of the Solvonex layout fragment (019): a plot with two data views stacked one above the
// other, a Y axis docked to each data view and one X axis shared at the bottom, laid out by
// PlotLayoutGroupMaster and PlotLayoutGroupDataView. Prints each item's bounds.
// With --viewer it also opens the layout viewer: one block per item; drag a block to another side.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Solvonex.Classes;
using Solvonex.Types;

namespace SolvonexLayoutExample
{
    /// <summary>The plot's part: hands the items to the master group and to one group per data view.</summary>
    class PlotLayout
    {
        /// <summary>
        /// Calculate walks Items twice, so an item's place in this list only sets the order in
        /// which it is added within each pass, not whether it finds its group.
        /// </summary>
        public List<PlotLayoutBase> Items = new List<PlotLayoutBase>();
        /// <summary>
        /// Master and Groups are rebuilt on every Calculate call; GroupOf reads them, so it gives
        /// nothing useful before the first Calculate.
        /// </summary>
        public PlotLayoutGroupMaster Master;
        public List<PlotLayoutGroupDataView> Groups;

        /// <summary>
        /// Two passes: the first puts each item that does not dock to a data view into Master and
        /// creates one group per data view; the second adds each docking item to the group whose
        /// data view name equals its DockDataViewName. Master is calculated before the groups
        /// because each group takes its bounds from its data view afterwards.
        /// </summary>
        public void Calculate(Rectangle bounds, PaintArgs p, bool design)
        {
            Master = new PlotLayoutGroupMaster();
            Master.LayoutDesign = design;
            Master.Bounds = bounds;
            Groups = new List<PlotLayoutGroupDataView>();
            foreach (PlotLayoutBase item in Items)
            {
                // Docking items wait for the second pass because their group exists only once this
                // loop has met every data view, so a Y axis listed before its data view still
                // finds its group.
                if (item.DocksToDataView) continue;
                Master.Add(item);
                if (item is PlotDataView) Groups.Add(new PlotLayoutGroupDataView((PlotDataView)item));
            }
            foreach (PlotLayoutBase item in Items)
            {
                if (!item.DocksToDataView) continue;
                // Find returns null when no data view carries that name; such an item then joins
                // no group and gets no layout here. In CreatePlot, YAxis1 matches DataView1 and
                // YAxis2 matches DataView2.
                PlotLayoutGroupDataView group = Groups.Find(g => g.DataView.Name == ((PlotLayoutDockableDataView)item).DockDataViewName);
                if (group != null) group.Add(item);
            }
            Master.CompactQuadLists();
            Master.Calculate(p);
            foreach (PlotLayoutGroupDataView group in Groups)
            {
                group.CompactQuadLists();
                group.LayoutDesign = design;
                // The data view's Bounds are read only after Master.Calculate(p) has run, so this
                // loop has to stay after it.
                group.Bounds = group.DataView.Bounds;
                group.Calculate(p);
                group.UpdateChildrenBounds();
                // The clip area is the group's BoundsDock, the same rectangle Main prints as "data
                // area".
                group.DataView.BoundsClip = group.BoundsDock;
            }
        }

        public PlotLayoutGroup GroupOf(PlotLayoutBase item)
        {
            PlotLayoutDockableDataView dockable = item as PlotLayoutDockableDataView;
            // Items that are not dockable, or do not dock, belong to Master; a docking item whose
            // DockDataViewName matches no data view gives null.
            if (dockable == null || !dockable.DocksToDataView) return Master;
            return Groups.Find(g => g.DataView.Name == dockable.DockDataViewName);
        }
    }

    static class Program
    {
        static string Text(Rectangle r)
        {
            // For Rectangle(0, 0, 640, 480) this gives "L=   0 T=   0 R= 640 B= 480  (640 x 480)",
            // since Right is X plus Width.
            return string.Format("L={0,4} T={1,4} R={2,4} B={3,4}  ({4} x {5})", r.Left, r.Top, r.Right, r.Bottom, r.Width, r.Height);
        }

        static PlotLayout CreatePlot()
        {
            PlotLayout plot = new PlotLayout();
            PlotDataView view1 = new PlotDataView();
            view1.Name = "DataView1";
            view1.DockOrder = 0;
            PlotDataView view2 = new PlotDataView();
            view2.Name = "DataView2";
            view2.DockOrder = 1;
            PlotXAxis xAxis = new PlotXAxis();
            xAxis.Name = "XAxis";
            xAxis.DockOrder = 2;
            xAxis.Max = 900;
            PlotYAxis yAxis1 = new PlotYAxis();
            yAxis1.Name = "YAxis1";
            // The Y axes get no DockOrder here; they are placed through DockDataViewName instead.
            yAxis1.DockDataViewName = "DataView1";
            yAxis1.Min = -50;
            yAxis1.Max = 150;
            PlotYAxis yAxis2 = new PlotYAxis();
            yAxis2.Name = "YAxis2";
            yAxis2.DockDataViewName = "DataView2";
            yAxis2.Max = 10;
            plot.Items.AddRange(new PlotLayoutBase[] { view1, view2, xAxis, yAxis1, yAxis2 });
            return plot;
        }

        [STAThread]
        static int Main(string[] args)
        {
            PlotLayout plot = CreatePlot();
            Rectangle area = new Rectangle(0, 0, 640, 480);
            // A 1 by 1 bitmap supplies the Graphics that PaintArgs needs, so the console run opens
            // no window.
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                plot.Calculate(area, new PaintArgs(g), false);
            }
            Console.WriteLine("Plot area: " + Text(area));
            foreach (PlotLayoutBase item in plot.Items)
            {
                string dock = item.DockSide + " " + item.DockOrder + (item.DocksToDataView ? " of " + ((PlotLayoutDockableDataView)item).DockDataViewName : "");
                Console.WriteLine("{0,-10} {1,-22} depth {2,3}  bounds {3}", item.Name, dock, item.DockDepthPixels, Text(item.Bounds));
            }
            foreach (PlotLayoutGroupDataView group in plot.Groups)
            {
                Console.WriteLine("{0,-10} data area {1}", group.DataView.Name, Text(group.BoundsDock));
            }
            if (Array.IndexOf(args, "--viewer") < 0) return 0;

            Application.EnableVisualStyles();
            PlotLayoutViewer viewer = new PlotLayoutViewer();
            // On each layout change the blocks are cleared, the layout is recomputed in design
            // mode against the viewer's inner rectangle, and every block is added again from the
            // new bounds.
            viewer.LayoutChanged += delegate
            {
                viewer.ClearBlocks();
                using (Graphics g = viewer.CreateGraphics())
                {
                    plot.Calculate(viewer.InsideRectangle, new PaintArgs(g), true);
                }
                foreach (PlotLayoutGroupDataView group in plot.Groups)
                {
                    // A data view is an item of Master and also owns its group, so it gets one
                    // block under each.
                    viewer.AddBlock(group.DataView, plot.Master, true, false);
                    viewer.AddBlock(group.DataView, group, false, true);
                }
                foreach (PlotLayoutBase item in plot.Items)
                {
                    // Each other item goes under the group GroupOf picks; a Y axis naming no
                    // existing data view would be passed a null group.
                    if (!(item is PlotDataView)) viewer.AddBlock(item, plot.GroupOf(item), false, false);
                }
            };
            Application.Run(viewer);
            return 0;
        }
    }
}
