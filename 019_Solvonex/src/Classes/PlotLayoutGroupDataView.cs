using System;
using System.ComponentModel;
using System.Drawing;
using Solvonex.Interfaces;
using Solvonex.Types;
namespace Solvonex.Classes
{
    /// <summary>
    /// Lays out the parts docked around one data view. It works out the dock rectangle left after
    /// all side depths are taken off, then places each part outward from it.
    /// </summary>
    [DescriptionAttribute("Plot Layout Group Data View.")]
    public class PlotLayoutGroupDataView : PlotLayoutGroup
    {
        #region Construction
        public PlotLayoutGroupDataView(PlotDataView dataView)
        {
            m_DataView = dataView;
            CreateObjects();
        }
        #endregion
        #region Methods
        private int InnerAxisDepthTop
        {
            get { return m_InnerAxisDepthTop; }
        }

        private int InnerAxisDepthBottom
        {
            get { return m_InnerAxisDepthBottom; }
        }

        private bool HasAxisVert
        {
            get { return m_HasAxisVert; }
        }
        
        private bool HasAxisHorz
        {
            get { return m_HasAxisHorz; }
        }

        private void Sort()
        {
            ListLeft.Sort(SorterDockOrder);
            ListRight.Sort(SorterDockOrder);
            ListTop.Sort(SorterDockOrder);
            ListBottom.Sort(SorterDockOrder);
            ListVert.Sort(SorterOrientation);
            ListHorz.Sort(SorterOrientation);
        }

        /// <summary>
        /// Files the part into every list whose dock flag it sets. It returns one side list,
        /// checking left, then right, then top, and falling back to bottom.
        /// </summary>
        public PlotLayoutBaseCollection Add(PlotLayoutBase value)
        {
            ListAll.Add(value);
            if (value.DockLeft)
            {
                ListLeft.Add(value);
            }
            if (value.DockRight)
            {
                ListRight.Add(value);
            }
            if (value.DockTop)
            {
                ListTop.Add(value);
            }
            if (value.DockBottom)
            {
                ListBottom.Add(value);
            }
            if (value.DockVertical)
            {
                ListVert.Add(value);
            }
            if (value.DockHorizontal)
            {
                ListHorz.Add(value);
            }
            // Only axes decide whether BoundsInner is narrowed to scale pixels instead of
            // collapsing to an empty span.
            if (value is PlotAxis && value.DockVertical)
            {
                m_HasAxisVert = true;
            }
            if (value is PlotAxis && value.DockHorizontal)
            {
                m_HasAxisHorz = true;
            }
            if (value.DockLeft)
            {
                return ListLeft;
            }
            if (value.DockRight)
            {
                return ListRight;
            }
            if (value.DockTop)
            {
                return ListTop;
            }
            return ListBottom;
        }

        private void UpdateInsideLayoutFlags()
        {
            foreach (PlotLayoutBase item in ListAll)
            {
                item.DockInsideLayout = true;
            }
        }

        /// <summary>
        /// In design layout every part gets a fixed block depth and no margin, so the layout does
        /// not depend on painting. Otherwise each part measures itself with the paint args.
        /// </summary>
        private void InitializeDepthPixelsAndDockMarginActual(PaintArgs p)
        {
            foreach (PlotLayoutBase item in ListAll)
            {
                item.Bounds = Rectangle.Empty;
                if (LayoutDesign == true)
                {
                    item.DockMarginActual = 0;
                    item.DockDepthPixels = PlotLayoutBase.BlockSize;
                }
                else
                {
                    ((IPlotLayout)item).CalculateDepthPixels(p);
                    item.DockMarginActual = item.DockMargin;
                }
            }
        }

        /// <summary>
        /// Adds the band depths of the leading axes only, counted from the data area outward. It
        /// stops at the first part that is not an axis. Those depths widen the clip so inner axes
        /// can draw past the dock area.
        /// </summary>
        private int GetInnerAxisDepthPixels(PlotLayoutBaseCollection list)
        {
            int innerAxisDepthPixels = 0;
            int lastDockOrder = -1;
            AlignmentQuadSide lastDockSide = AlignmentQuadSide.Inside;

            foreach (PlotLayoutBase item in list)
            {
                if ((item is PlotAxis) == false)
                {
                    return innerAxisDepthPixels; // done stop checking if its not an axis
                }

                if (item.DockOrder != lastDockOrder || item.DockSide != lastDockSide )
                {
                    lastDockOrder = item.DockOrder;
                    lastDockSide = item.DockSide;
                    innerAxisDepthPixels += GetDockMaxDepthPixels(list, item.DockOrder, item.DockSide);
                }
            }

            return innerAxisDepthPixels;
        }
        
        /// <summary>
        /// bounds and clip are shared and changed in place across calls. Each part's offset builds
        /// on where the previous part in the same pass left them.
        /// </summary>
        private PlotLayoutBase SetChildBounds(iRectangle bounds, iRectangle clip, PlotLayoutBase item, PlotLayoutBase lastItem)
        {
            double start;
            double stop;

            int bl, bt, br, bb;
            int cl, ct, cr, cb;

            int iw = item.DockDepthPixels;
            int im = item.DockMarginActual;
            int ix = iw + im;

            if (item.DockVertical)
            {
                bounds.Height = item.DockDepthPixels;
                clip.Height = item.DockDepthPixels;
            }
            else
            {
                bounds.Width = item.DockDepthPixels;
                clip.Width = item.DockDepthPixels;
            }

            // The first part leaves the dock edge. On left and top it moves outward by its full
            // depth plus margin. On right and bottom the edge is already its near side, so it only
            // skips the margin.
            if (lastItem == null)
            {
                if (item.DockLeft)
                {
                    bounds.Left -= ix;
                    clip.Left -= ix;
                }
                else if (item.DockTop)
                {
                    bounds.Top -= ix;
                    clip.Top -= ix;
                }
                else if (item.DockRight)
                {
                    bounds.Left += im;
                    clip.Left += im;
                }
                else if (item.DockBottom)
                {
                    bounds.Top += im;
                    clip.Top += im;
                }
            }
            else if (item.DockOrder != lastItem.DockOrder)
            {
                int lw = lastItem.DockDepthPixels;
                int lm = lastItem.DockMarginActual;

                if (item.DockLeft)
                {
                    bounds.Left -= ix;
                    clip.Left -= ix;
                }
                else if (item.DockTop)
                {
                    bounds.Top -= ix;
                    clip.Top -= ix;
                }
                else if (item.DockRight)
                {
                    bounds.Left += (lw + im);
                    clip.Left += (lw + im);
                }
                else if (item.DockBottom)
                {
                    bounds.Top += (lw + im);
                    clip.Top += (lw + im);
                }
            }

            bl = bounds.Left;
            bt = bounds.Top;
            br = bounds.Right;
            bb = bounds.Bottom;

            cl = clip.Left;
            ct = clip.Top;
            cr = clip.Right;
            cb = clip.Bottom;

            // A partial-size data view takes only a fraction of the side's length. For example,
            // start 0.25 and stop 0.75 on a 400 px wide bar give left +100 and right +300.
            if (item is PlotLayoutDockableDataView && ((PlotLayoutDockableDataView)item).LayoutFullSize == false)
            {
                start = ((PlotLayoutDockableDataView)item).DockPercentStart;
                stop = ((PlotLayoutDockableDataView)item).DockPercentStop;

                if (item.DockVertical)
                {
                    if (start != 0.0)
                    {
                        bl = bounds.Left + (int)(bounds.Width * start);
                    }

                    if (stop != 1.0)
                    {
                        br = bounds.Left + (int)(bounds.Width * stop);
                    }

                    if (start != 0.0)
                    {
                        cl = bl;
                    }

                    if (stop != 1.0)
                    {
                        cr = br;
                    }
                }
                else
                {
                    // Horizontal fractions are measured up from the bottom, so start sets the
                    // bottom edge and stop sets the top edge.
                    if (start != 0.0)
                    {
                        bb = bounds.Bottom - (int)(bounds.Height * start);
                    }
                    if (stop != 1.0)
                    {
                        bt = bounds.Bottom - (int)(bounds.Height * stop);
                    }

                    if (start != 0.0)
                    {
                        cb = bb;
                    }
                    if (stop != 1.0)
                    {
                        ct = bt;
                    }
                }
            }

            item.Bounds = iRectangle.FromLTRB(bl, bt, br, bb);
            item.BoundsClip = iRectangle.FromLTRB(cl, ct, cr, cb);

            return item;
        }

        public void UpdateChildrenBounds()
        {
            PlotLayoutBase lastItem;
            iRectangle bounds = new iRectangle();
            iRectangle clip = new iRectangle();

            lastItem = null;
            bounds.Top = BoundsDock.Top;
            bounds.Bottom = BoundsDock.Bottom;
            bounds.Left = BoundsDock.Left;
            // Side clips run vertically past the dock area by the depth of the inner top and
            // bottom axes, so the ends of those axes are not cut off.
            clip.Top = bounds.Top - InnerAxisDepthTop;
            clip.Bottom = bounds.Bottom + InnerAxisDepthBottom;
            clip.Left = bounds.Left;
            foreach (PlotLayoutBase item in ListLeft)
            {
                lastItem = SetChildBounds(bounds, clip, item, lastItem);
            }

            lastItem = null;
            bounds.Top = BoundsDock.Top;
            bounds.Bottom = BoundsDock.Bottom;
            bounds.Left = BoundsDock.Right;
            clip.Top = bounds.Top - InnerAxisDepthTop;
            clip.Bottom = bounds.Bottom + InnerAxisDepthBottom;
            clip.Left = bounds.Left;
            foreach (PlotLayoutBase item in ListRight)
            {
                lastItem = SetChildBounds(bounds, clip, item, lastItem);
            }
            
            lastItem = null;
            bounds.Top = BoundsDock.Top;
            clip.Top = bounds.Top;
            foreach (PlotLayoutBase item in ListTop)
            {
                // Parts inside the layout span the dock width. The others span the full group
                // width. The clip always spans the full width.
                if (item.DockInsideLayout == true)
                {
                    bounds.Left = BoundsDock.Left;
                    bounds.Right = BoundsDock.Right;
                }
                else
                {
                    bounds.Left = Bounds.Left;
                    bounds.Right = Bounds.Right;
                }
                clip.Left = Bounds.Left;
                clip.Right = Bounds.Right;
                lastItem = SetChildBounds(bounds, clip, item, lastItem);
            }

            lastItem = null;
            bounds.Top = BoundsDock.Bottom;
            clip.Top = bounds.Top;
            foreach (PlotLayoutBase item in ListBottom)
            {
                if (item.DockInsideLayout == true)
                {
                    bounds.Left = BoundsDock.Left;
                    bounds.Right = BoundsDock.Right;
                }
                else
                {
                    bounds.Left = Bounds.Left;
                    bounds.Right = Bounds.Right;
                }
                clip.Left = Bounds.Left;
                clip.Right = Bounds.Right;
                lastItem = SetChildBounds(bounds, clip, item, lastItem);
            }
        }

        /// <summary>
        /// Order matters. Sorting must come first, because depth sums rely on sorted bands. Depths
        /// must be measured before they are summed.
        /// </summary>
        public void Calculate(PaintArgs p)
        {
            int depthLeft;
            int depthRight;
            int depthTop;
            int depthBottom;

            Sort();
            InitializeDepthPixelsAndDockMarginActual(p);
            UpdateInsideLayoutFlags();

            depthLeft = GetDepthPixels(ListLeft);
            depthRight = GetDepthPixels(ListRight);
            depthTop = GetDepthPixels(ListTop);
            depthBottom = GetDepthPixels(ListBottom);

            m_InnerAxisDepthTop = GetInnerAxisDepthPixels(ListTop);
            m_InnerAxisDepthBottom = GetInnerAxisDepthPixels(ListBottom);
            m_InnerAxisDepthLeft = GetInnerAxisDepthPixels(ListLeft);
            m_InnerAxisDepthRight = GetInnerAxisDepthPixels(ListRight);

            // The dock area is the group bounds shrunk by each side's total depth. For example,
            // bounds 0..500 with a left depth of 60 and a right depth of 40 give 60..460.
            BoundsDock = iRectangle.FromLTRB(Bounds.Left + depthLeft, Bounds.Top + depthTop, Bounds.Right - depthRight, Bounds.Bottom - depthBottom);
            BoundsClip = iRectangle.FromLTRB(BoundsDock.Left - m_InnerAxisDepthLeft,
                                             BoundsDock.Top - m_InnerAxisDepthTop,
                                             BoundsDock.Right + m_InnerAxisDepthRight,
                                             BoundsDock.Bottom + m_InnerAxisDepthBottom);
        }
        #endregion
        #region Properties
        private int m_InnerAxisDepthTop;
        private int m_InnerAxisDepthBottom;
        private int m_InnerAxisDepthLeft;
        private int m_InnerAxisDepthRight;
        private PlotDataView m_DataView;
        private Rectangle m_BoundsDock;
        private Rectangle m_BoundsClip;
        private bool m_HasAxisVert;
        private bool m_HasAxisHorz;
       
        public PlotDataView DataView
        {
            get { return m_DataView; }
        }

        public Rectangle BoundsDock
        {
            get { return m_BoundsDock; }
            set { m_BoundsDock = value; }
        }

        public Rectangle BoundsClip
        {
            get { return m_BoundsClip; }
            set { m_BoundsClip = value; }
        }

        /// <summary>
        /// Starts inverted, with min above max, when no axis of that orientation exists, so the Min
        /// and Max steps close in on the axes' pixel span. With no axes, the result stays a
        /// reversed dock rectangle.
        /// </summary>
        public Rectangle BoundsInner
        {
            get
            {
                int left, right, bottom, top;
                PlotAxis axis;

                if (HasAxisVert == true)
                {
                    right = BoundsDock.Right;
                    left = BoundsDock.Left;
                }
                else
                {
                    right = BoundsDock.Left;
                    left = BoundsDock.Right;
                }

                if (HasAxisHorz == true)
                {
                    bottom = BoundsDock.Bottom;
                    top = BoundsDock.Top;
                }
                else
                {
                    bottom = BoundsDock.Top;
                    top = BoundsDock.Bottom;
                }

                for (int t = 0; t < ListVert.Count; t++)
                {
                    axis = ListVert[t] as PlotAxis;
                    if (axis != null)
                    {
                        // Refreshes the scale pixel range before reading it, since the range can
                        // depend on bounds just set.
                        IScaleDisplayLinear scaleDisplay = (IScaleDisplayLinear)axis.ScaleDisplay;
                        scaleDisplay.UpdateScaleBounds();
                        right = Math.Min(right, scaleDisplay.PixelsLow);
                        right = Math.Min(right, scaleDisplay.PixelsHigh);
                        left = Math.Max(left, scaleDisplay.PixelsLow);
                        left = Math.Max(left, scaleDisplay.PixelsHigh);
                    }
                }

                for (int t = 0; t < ListHorz.Count; t++)
                {
                    axis = ListHorz[t] as PlotAxis;
                    if (axis != null)
                    {
                        IScaleDisplayLinear scaleDisplay = (IScaleDisplayLinear)axis.ScaleDisplay;
                        scaleDisplay.UpdateScaleBounds();
                        bottom = Math.Min(bottom, scaleDisplay.PixelsLow);
                        bottom = Math.Min(bottom, scaleDisplay.PixelsHigh);
                        top = Math.Max(top, scaleDisplay.PixelsLow);
                        top = Math.Max(top, scaleDisplay.PixelsHigh);
                    }
                }

                // Named swapped: "right" holds the smaller x and "bottom" the smaller y, so this
                // gives left, top, right, bottom in normal order.
                return iRectangle.FromLTRB(right, bottom, left, top);

            }
        }
        #endregion
    }
}
