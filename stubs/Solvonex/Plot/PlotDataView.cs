// Stand-in for Solvonex's PlotDataView (the plot area a trace is drawn in), as a layout item.
// Layout part (018/019): DockDepthRatio and the depth calculation. Plot-control members (021) are added below.
// Inherited, not to be declared again here: Name, DockSide, DockOrder, Bounds (Layout/PlotLayoutBase.cs).
using System.Drawing;
using Solvonex.Interfaces;

namespace Solvonex.Classes
{
    public class PlotDataView : PlotLayoutBase
    {
        private double m_DockDepthRatio = 50;
        private Color m_Color = Color.Black;
        private string m_TitleText = "";

        public PlotDataView()
        {
            DockSide = Solvonex.Types.AlignmentQuadSide.Bottom;
        }

        /// <summary>Share of the free depth this view takes, relative to the other data views.</summary>
        public double DockDepthRatio
        {
            get { return m_DockDepthRatio; }
            set { m_DockDepthRatio = value; }
        }

        /// <summary>Background of the plot area.</summary>
        public Color Color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public string TitleText
        {
            get { return m_TitleText; }
            set { m_TitleText = value; }
        }

        /// <summary>A data view has no depth of its own: the layout group hands it a share of the free space.</summary>
        public override void CalculateDepthPixels(PaintArgs p)
        {
            DockDepthPixels = 0;
        }
    }
}
