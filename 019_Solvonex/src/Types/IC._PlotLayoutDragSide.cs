namespace Solvonex.Types
{
    /// <summary>
    /// Values keep their declared order from zero, so stored integers depend on it.
    /// </summary>
    public enum PlotLayoutDragSide : int
    {
        Higher,
        Lower,
        Stack,
        StackSwap
    }
}
