// Stand-in for Solvonex's PlotLayoutBase: the base of every plot item a layout group places
// (dock side, order, depth, margins, bounds and the bounds-changed events).
using System;
using System.Drawing;
using Solvonex.Interfaces;
using Solvonex.Types;

namespace Solvonex.Classes
{
    public abstract class PlotLayoutBase : IPlotLayout
    {
        /// <summary>Depth of every non-data-view item while the layout is designed.</summary>
        public static int BlockSize = 12;

        private string m_Name = "";
        private AlignmentQuadSide m_DockSide = AlignmentQuadSide.Bottom;
        private int m_DockOrder;
        private int m_DockDepthPixels;
        private int m_DockMargin = 4;
        private int m_DockMarginActual;
        private bool m_DockInsideLayout = true;
        private Rectangle m_Bounds;
        private Rectangle m_BoundsClip;

        public event EventHandler<BoundsEventArgs> BoundsChanged;
        public event EventHandler<BoundsEventArgs> BoundsClipChanged;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public AlignmentQuadSide DockSide
        {
            get { return m_DockSide; }
            set { m_DockSide = value; }
        }

        public int DockOrder
        {
            get { return m_DockOrder; }
            set { m_DockOrder = value; }
        }

        public int DockDepthPixels
        {
            get { return m_DockDepthPixels; }
            set { m_DockDepthPixels = value; }
        }

        /// <summary>Gap wanted between this item and the one inside it.</summary>
        public int DockMargin
        {
            get { return m_DockMargin; }
            set { m_DockMargin = value; }
        }

        /// <summary>The gap the layout actually gives (the group may turn it off).</summary>
        public int DockMarginActual
        {
            get { return m_DockMarginActual; }
            set { m_DockMarginActual = value; }
        }

        public bool DockInsideLayout
        {
            get { return m_DockInsideLayout; }
            set { m_DockInsideLayout = value; }
        }

        public bool DockLeft { get { return m_DockSide == AlignmentQuadSide.Left; } }
        public bool DockRight { get { return m_DockSide == AlignmentQuadSide.Right; } }
        public bool DockTop { get { return m_DockSide == AlignmentQuadSide.Top; } }
        public bool DockBottom { get { return m_DockSide == AlignmentQuadSide.Bottom; } }

        /// <summary>Docked top or bottom: such items stack vertically.</summary>
        public bool DockVertical { get { return DockTop || DockBottom; } }

        /// <summary>Docked left or right: such items stack horizontally.</summary>
        public bool DockHorizontal { get { return DockLeft || DockRight; } }

        /// <summary>True for items placed by a data view's own layout group.</summary>
        public virtual bool DocksToDataView { get { return false; } }

        public Rectangle Bounds
        {
            get { return m_Bounds; }
            set
            {
                if (m_Bounds == value) return;
                m_Bounds = value;
                if (BoundsChanged != null) BoundsChanged(this, new BoundsEventArgs(value));
            }
        }

        public Rectangle BoundsClip
        {
            get { return m_BoundsClip; }
            set
            {
                if (m_BoundsClip == value) return;
                m_BoundsClip = value;
                if (BoundsClipChanged != null) BoundsClipChanged(this, new BoundsEventArgs(value));
            }
        }

        /// <summary>Sets DockDepthPixels to the depth this item needs, measured with p.</summary>
        public abstract void CalculateDepthPixels(PaintArgs p);

        public override string ToString()
        {
            return m_Name;
        }
    }

    public class BoundsEventArgs : EventArgs
    {
        private Rectangle m_Rectangle;

        public BoundsEventArgs(Rectangle rectangle)
        {
            m_Rectangle = rectangle;
        }

        public Rectangle Rectangle { get { return m_Rectangle; } }
    }
}
