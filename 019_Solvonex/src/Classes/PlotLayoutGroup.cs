using System;
using System.ComponentModel;
using System.Drawing;
using Solvonex.Interfaces;
using Solvonex.Types;
namespace Solvonex.Classes
{
    /// <summary>
    /// Base for a layout group: keeps every docked part in one list, plus one list per side and per
    /// orientation, and works out how deep each side's docking is in pixels.
    /// </summary>
    [DescriptionAttribute("Plot Layout Group Base.")]
    public abstract class PlotLayoutGroup
    {
        #region Methods
        protected void CreateObjects()
        {
            // A part may be held in several lists at once, for example ListAll, ListLeft and
            // ListVert.
            m_ListAll = new PlotLayoutBaseCollection();
            m_ListVert = new PlotLayoutBaseCollection();
            m_ListHorz = new PlotLayoutBaseCollection();
            m_ListBottom = new PlotLayoutBaseCollection();
            m_ListLeft = new PlotLayoutBaseCollection();
            m_ListRight = new PlotLayoutBaseCollection();
            m_ListTop = new PlotLayoutBaseCollection();
            m_ListBottom = new PlotLayoutBaseCollection();
            m_SorterDockOrder = new PlotLayoutSorterDockOrder();
            m_SorterOrientation = new PlotLayoutSorterOrientation();
        }

        /// <summary>
        /// Renumbers dock orders on each side to run 0, 1, 2 with no gaps and no change in relative
        /// order.
        /// </summary>
        public void CompactQuadLists()
        {
            CompactList(ListLeft);
            CompactList(ListRight);
            CompactList(ListTop);
            CompactList(ListBottom);
        }
        
        /// <summary>
        /// Sorts the list by dock order and then maps equal orders to one shared index. For
        /// example, orders 3, 3, 7, 12 become 0, 0, 1, 2.
        /// </summary>
        protected void CompactList(PlotLayoutBaseCollection list)
        {
            if (list.Count == 0) // Quit if the list is empty.
            {
                return;
            }

            int order;
            int lastOrder;
            list.Sort(m_SorterDockOrder);
            order = 0;
            PlotLayoutBase item = list[0];
            lastOrder = item.DockOrder;
            // Starts at index 0, so the first item always takes order 0 through the equal branch.
            for (int t = 0; t < list.Count; t++)
            {
                item = list[t];
                if (item.DockOrder == lastOrder)
                {
                    item.DockOrder = order;
                }
                else
                {
                    lastOrder = item.DockOrder;
                    order++;
                    item.DockOrder = order;
                }
            }
        }
        
        /// <summary>
        /// Parts that share a dock order and side stack side by side, not outward, so the band is
        /// only as deep as its deepest member plus that member's margin.
        /// </summary>
        protected int GetDockMaxDepthPixels(PlotLayoutBaseCollection value, int dockOrder, AlignmentQuadSide dockSide)
        {
            int depth = 0;
            foreach (PlotLayoutBase item in value)
            {
                if (item.DockOrder == dockOrder && item.DockSide == dockSide)
                {
                    // Depth counts the margin as well. A part 20 deep with a margin of 4 gives a
                    // band depth of 24.
                    depth = Math.Max(depth, item.DockDepthPixels + item.DockMarginActual);
                }
            }
            return depth;
        }

        /// <summary>
        /// Adds one band depth for each run of dock order and side. The list must already be sorted
        /// by dock order, or a band that appears twice is counted twice. Returns 0 for an empty
        /// list.
        /// </summary>
        protected int GetDepthPixels(PlotLayoutBaseCollection value)
        {
            int depth = 0;
            // -1 makes sure the first item always starts a new band, because dock orders are
            // compacted to start at 0.
            int lastDockOrder = -1;
            AlignmentQuadSide lastDockSide = AlignmentQuadSide.Inside;
            foreach (PlotLayoutBase item in value)
            {
                if (item.DockOrder != lastDockOrder || item.DockSide != lastDockSide)
                {
                    lastDockOrder = item.DockOrder;
                    lastDockSide = item.DockSide;
                    depth += GetDockMaxDepthPixels(value, item.DockOrder, item.DockSide);
                }
            }
            return depth;
        }
        #endregion
        #region Properties
        private Rectangle m_Bounds;
        private PlotLayoutBaseCollection m_ListAll;
        private PlotLayoutBaseCollection m_ListVert;
        private PlotLayoutBaseCollection m_ListHorz;
        private PlotLayoutBaseCollection m_ListLeft;
        private PlotLayoutBaseCollection m_ListRight;
        private PlotLayoutBaseCollection m_ListTop;
        private PlotLayoutBaseCollection m_ListBottom;
        private PlotLayoutSorterDockOrder m_SorterDockOrder;
        private PlotLayoutSorterOrientation m_SorterOrientation;
        private bool m_LayoutDesign;
        
        protected PlotLayoutBaseCollection ListAll
        {
            get { return m_ListAll; }
        }

        protected PlotLayoutBaseCollection ListVert
        {
            get { return m_ListVert; }
        }

        protected PlotLayoutBaseCollection ListHorz
        {
            get { return m_ListHorz; }
        }

        public PlotLayoutBaseCollection ListLeft
        {
            get { return m_ListLeft; }
        }

        public PlotLayoutBaseCollection ListRight
        {
            get { return m_ListRight; }
        }

        public PlotLayoutBaseCollection ListTop
        {
            get { return m_ListTop; }
        }

        public PlotLayoutBaseCollection ListBottom
        {
            get { return m_ListBottom; }
        }

        protected PlotLayoutSorterDockOrder SorterDockOrder
        {
            get { return m_SorterDockOrder; }
        }

        protected PlotLayoutSorterOrientation SorterOrientation
        {
            get { return m_SorterOrientation; }
        }

        public Rectangle Bounds
        {
            get { return m_Bounds; }
            set { m_Bounds = value; }
        }
        
        public bool LayoutDesign
        {
            get { return m_LayoutDesign; }
            set { m_LayoutDesign = value; }
        }
        #endregion
    }
}
