// Stand-in for DevExpress.Utils.GraphicsDpi and GraphicsUnitConverter: dots per inch of each
// GraphicsUnit and the conversion between two resolutions.
using System.Drawing;

namespace DevExpress.Utils {
	public static class GraphicsDpi {
		public const float Pixel = 96f;
		public const float Inch = 1f;
		public const float Point = 72f;
		public const float Document = 300f;
		public const float Millimeter = 25.4f;
		public const float HundredthsOfInch = 100f;
		public static float UnitToDpi(GraphicsUnit unit) {
			switch(unit) {
				case GraphicsUnit.Inch: return Inch;
				case GraphicsUnit.Point: return Point;
				case GraphicsUnit.Document: return Document;
				case GraphicsUnit.Millimeter: return Millimeter;
				default: return Pixel;
			}
		}
	}
	public static class GraphicsUnitConverter {
		public static float Convert(float value, float fromDpi, float toDpi) {
			return value * toDpi / fromDpi;
		}
	}
}
