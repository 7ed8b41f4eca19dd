namespace Solvonex.Types
{
    /// <summary>
    /// Zero means no layout interaction has begun.
    /// </summary>
    public enum PlotLayoutStartMode : int
    {
        None,
        Drag,
        Size
    }
}
