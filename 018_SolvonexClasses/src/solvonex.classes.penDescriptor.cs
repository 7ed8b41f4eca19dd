/*
 * Holds a System.Drawing pen next to its CachePenStyle, color, width, dash length and space length
 * as public fields; nothing here applies those values to the pen.
 */
namespace Solvonex.Classes {
  /// <summary>
  /// Internal classs - Not user code
  /// </summary>
  internal class PenDescriptor {

    #region Fields-------------------------------------------------------------
    public Solvonex.Types.CachePenStyle   Style;
    public System.Drawing.Color         Color;
    public float                        Width;
    public System.Drawing.Pen           Pen;
    public float                        DashLength;
    public float                        SpaceLength;
    #endregion

  }
}
