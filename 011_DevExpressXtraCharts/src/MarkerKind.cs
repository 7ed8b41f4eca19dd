/*
 * Enumerates marker shapes with explicit values, from Square = 0 to Hexagon = 9, ten in all.
 */
using System.Drawing.Drawing2D;
using DevExpress.Utils;
using DevExpress.XtraCharts.Extensions;
using DevExpress.XtraCharts.Localization;
namespace DevExpress.XtraCharts {
	public enum MarkerKind {
		Square = 0,
		Diamond = 1,
		Triangle = 2,
		InvertedTriangle = 3,
		Circle = 4,
		Plus = 5,
		Cross = 6,
		Star = 7,
		Pentagon = 8,
		Hexagon = 9
	}
}
