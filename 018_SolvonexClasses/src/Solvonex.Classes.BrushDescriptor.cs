/*
 * Holds a System.Drawing brush next to a hatch style, two colors and a CacheBrushStyle value as
 * public fields, with no code that builds, checks or disposes the brush.
 */
namespace Solvonex.Classes {
  /// <summary>
  /// Internal class - Not user code
  /// </summary>
  internal class BrushDescriptor {

    #region Fields-------------------------------------------------------------
    public System.Drawing.Drawing2D.HatchStyle  HatchStyle;
    public System.Drawing.Color                 Color2;
    public Solvonex.Types.CacheBrushStyle         Style;
    public System.Drawing.Color                 Color1;
    public System.Drawing.Brush                 Brush;
    #endregion

  }
}
