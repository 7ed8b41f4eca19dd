// Stand-in for Solvonex's layout interfaces: IPlotLayout (an item measures its own depth) and
// IScaleDisplayLinear (the pixel span of an axis scale), with the linear scale display of an axis.
using Solvonex.Classes;

namespace Solvonex.Interfaces
{
    public interface IPlotLayout
    {
        void CalculateDepthPixels(PaintArgs p);
    }

    public interface IScaleDisplayLinear
    {
        void UpdateScaleBounds();
        int PixelsLow { get; }
        int PixelsHigh { get; }
    }
}

namespace Solvonex.Classes
{
    /// <summary>
    /// The scale of an axis runs along its long side: left to right for an axis docked top or
    /// bottom, bottom to top for an axis docked left or right.
    /// </summary>
    public class ScaleDisplayLinear : Solvonex.Interfaces.IScaleDisplayLinear
    {
        private PlotAxis m_Axis;
        private int m_PixelsLow;
        private int m_PixelsHigh;

        public ScaleDisplayLinear(PlotAxis axis)
        {
            m_Axis = axis;
        }

        public void UpdateScaleBounds()
        {
            if (m_Axis.DockVertical)
            {
                m_PixelsLow = m_Axis.Bounds.Left;
                m_PixelsHigh = m_Axis.Bounds.Right;
            }
            else
            {
                m_PixelsLow = m_Axis.Bounds.Bottom;
                m_PixelsHigh = m_Axis.Bounds.Top;
            }
        }

        public int PixelsLow { get { return m_PixelsLow; } }
        public int PixelsHigh { get { return m_PixelsHigh; } }
    }
}
