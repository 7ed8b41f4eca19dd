// Stand-in for the enums of Solvonex.Types that the layout core and 018/019 use.
namespace Solvonex.Types
{
    /// <summary>A side of a rectangle; Inside and None mark "no side".</summary>
    public enum AlignmentQuadSide
    {
        Left,
        Top,
        Right,
        Bottom,
        Inside,
        None
    }

    /// <summary>Normal reads left to right; Left turns the text a quarter counter-clockwise, Right clockwise.</summary>
    public enum TextRotation
    {
        Normal,
        Left,
        Right
    }

    public enum BorderStyleControl
    {
        None,
        Etched
    }

    /// <summary>Kind of a cached brush (018's BrushDescriptor); no member is used.</summary>
    public enum CacheBrushStyle
    {
    }

    /// <summary>Kind of a cached pen (018's PenDescriptor); no member is used.</summary>
    public enum CachePenStyle
    {
    }
}
