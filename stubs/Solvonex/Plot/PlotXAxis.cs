// Stand-in for Solvonex's PlotXAxis. Layout part (018/019): docks to the bottom by default.
// Plot-control members (021): inherited from PlotAxis (title, formatting, span, tracking, ...).
// Inherited, not to be declared again here: Name, DockSide, DockOrder, Bounds (Layout/PlotLayoutBase.cs).
namespace Solvonex.Classes
{
    public class PlotXAxis : PlotAxis
    {
        public PlotXAxis()
        {
            DockSide = Solvonex.Types.AlignmentQuadSide.Bottom;
        }
    }
}
