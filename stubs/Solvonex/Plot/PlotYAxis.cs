// Stand-in for Solvonex's PlotYAxis. Layout part (018/019): docks to the left by default.
// Plot-control members (021): inherited from PlotAxis (title, formatting, span, tracking, ...).
// Inherited, not to be declared again here: Name, DockSide, DockOrder, Bounds (Layout/PlotLayoutBase.cs).
namespace Solvonex.Classes
{
    public class PlotYAxis : PlotAxis
    {
        public PlotYAxis()
        {
            DockSide = Solvonex.Types.AlignmentQuadSide.Left;
        }
    }
}
