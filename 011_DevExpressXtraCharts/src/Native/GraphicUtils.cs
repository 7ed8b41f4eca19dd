/*
 * Static helpers for chart drawing: color interpolation, rounding and normalizing rectangles,
 * measuring text, sizing a font to fit a box, grouping polygons that lie in one plane,
 * power-of-two texture sizes and GDI+ regions. The private constructor prevents instances, and the
 * members keep no state between calls. Several helpers clamp out-of-range input instead of
 * rejecting it, for example ratio to [0,1] and inflated sizes to zero.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections;

namespace DevExpress.XtraCharts.Native {
	public sealed class GraphicUtils {
		GraphicUtils() {
		}
		/// <summary>
		/// Moves comp1 toward comp2 by the rounded fraction of their distance. For example, 200 and
		/// 100 at ratio 0.25 give delta 25 and result 175. The difference is computed in int, so
		/// the byte cannot wrap around.
		/// </summary>
		static byte CalcGradientColorComponent(byte comp1, byte comp2, double ratio) {
			byte delta = (byte)Math.Round(Math.Abs(comp1 - comp2) * ratio);
			return comp1 >= comp2 ? (byte)(comp1 - delta) : (byte)(comp1 + delta);
		}
		/// <summary>
		/// Ratio 0 returns color1 and ratio 1 returns color2. Alpha is blended the same way as the
		/// RGB channels.
		/// </summary>
		public static Color CalcGradientColor(Color color1, Color color2, double ratio) {
			if(ratio < 0)
				ratio = 0;
			if(ratio > 1)
				ratio = 1;
			byte r = CalcGradientColorComponent(color1.R, color2.R, ratio);
			byte g = CalcGradientColorComponent(color1.G, color2.G, ratio);
			byte b = CalcGradientColorComponent(color1.B, color2.B, ratio);
			byte a = CalcGradientColorComponent(color1.A, color2.A, ratio);
			return Color.FromArgb(a, r, g, b);
        }
        /// <summary>
        /// Color.Empty in the hit-test state means there is no override, so the passed color is
        /// kept.
        /// </summary>
        public static Color GetColor(Color color, HitTestState hitTestState) {
            Color actualColor = hitTestState.ActualColor;
            if (actualColor != Color.Empty)
                return actualColor;
            return color;
        }
		/// <summary>
		/// Rounds the edges rather than the size, so the result covers the pixels the rounded edges
		/// fall on. For example, Left 0.4 and Right 10.6 give X 0 and width 11.
		/// </summary>
		public static Rectangle RoundRectangle(RectangleF rect) {
			Point topLeft = new Point((int)Math.Round(rect.Left), (int)Math.Round(rect.Top));
			Point bottomRight = new Point((int)Math.Round(rect.Right), (int)Math.Round(rect.Bottom));
			Size size = new Size(bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y); 
			return new Rectangle(topLeft, size);
		}
		/// <summary>
		/// The corners are inclusive, hence the +1. Corners (2,5) and (0,1) give X 0, Y 1, width 3,
		/// height 5.
		/// </summary>
		public static Rectangle MakeRectangle(Point corner1, Point corner2) {
			int x = corner1.X < corner2.X ? corner1.X : corner2.X;
			int y = corner1.Y < corner2.Y ? corner1.Y : corner2.Y;
			int width = Math.Abs(corner1.X - corner2.X) + 1;
			int height = Math.Abs(corner1.Y - corner2.Y) + 1;
			return new Rectangle(x, y, width, height);
		}
		/// <summary>
		/// Measures the fixed sample text "gM" when no text is supplied.
		/// </summary>
		public static Size MeasureText(INativeGraphics gr, NativeFont font) {
			return MeasureText(gr, font, "gM");
		}
		public static Size MeasureText(INativeGraphics gr, NativeFont font, string text) {
			return Size.Round(gr.MeasureString(text, font));
		}
		public static bool CheckRectangle(Rectangle rect) {
			return CheckSize(rect.Size);
		}
		public static bool CheckRectangle(RectangleF rect) {
			return CheckSize(rect.Size);
		}
		public static bool CheckRectangle(ZPlaneRectangle rect) {
			return CheckSize(rect.Size);
		}
		public static bool CheckSize(Size size) {
			return size.Width > 0 && size.Height > 0;
		}
		/// <summary>
		/// Uses MathUtils.CompareDoubles, with a result of 1 meaning greater, instead of a plain
		/// &gt; test against zero.
		/// </summary>
		public static bool CheckSize(SizeF size) {
			return MathUtils.CompareDoubles(size.Width, 0) == 1 && MathUtils.CompareDoubles(size.Height, 0) == 1;
		}
		/// <summary>
		/// Treats point as an offset from the center of bounds with Y pointing up, hence the
		/// subtraction. Bounds (0,0,100,50) and point (10,5) map to (60,20).
		/// </summary>
		public static Point Central2Screen(RectangleF bounds, PointF point) {
			return new Point((int)Math.Round(bounds.X + bounds.Width / 2 + point.X), (int)Math.Round(bounds.Y + bounds.Height / 2 - point.Y));
		}
		public static Region GetEmptyRegion() {
			Region empty = new Region();
			empty.MakeEmpty();
			return empty;
		}
		/// <summary>
		/// Measures the text once at a reference size of 300 and scales linearly; whichever side of
		/// bounds is tighter sets the factor. For bounds 200x50 and a measured size of 600x100,
		/// 0.25 &gt; 0.167, so the width decides: 300*200/600 = 100. Empty text returns 0. The
		/// temporary font is disposed before returning.
		/// </summary>
		public static float CalcFontEmSize(INativeGraphics gr, RectangleF bounds, string text, FontFamily family, StringAlignment alignment, StringAlignment lineAlignment) {
			if(text == "")
				return 0;
			float capturedFontSize = 300;
			using(NativeFontDisposable font = new NativeFontDisposable(family, capturedFontSize)) {

				SizeF size = gr.MeasureString(text, font, alignment, lineAlignment);
				if(bounds.Height / bounds.Width > size.Height / size.Width)
					capturedFontSize = capturedFontSize * bounds.Width / size.Width;
				else
					capturedFontSize = capturedFontSize * bounds.Height / size.Height;
			}
			return capturedFontSize;
		}
		/// <summary>
		/// Moves the origin out by dx, dy and grows each side by twice that, clamping a negative
		/// width or height to 0. A 10-wide rectangle at X 0 with dx -8 ends at X 8 with width 0.
		/// </summary>
		public static RectangleF InflateRect(RectangleF rect, float dx, float dy) {
			rect.Offset(-dx, -dy);
			float w = rect.Width + dx * 2;
			float h = rect.Height + dy * 2;
			rect.Width = w > 0 ? w : 0;
			rect.Height = h > 0 ? h : 0;
			return rect;
		}
		/// <summary>
		/// Same inflation and clamping for integer rectangles.
		/// </summary>
		public static Rectangle InflateRect(Rectangle rect, int dx, int dy) {
			rect.Offset(-dx, -dy);
			int w = rect.Width + dx * 2;
			int h = rect.Height + dy * 2;
			rect.Width = w > 0 ? w : 0;
			rect.Height = h > 0 ? h : 0;
			return rect;
		}
		/// <summary>
		/// Greedy grouping: each polygon joins the first group whose first member lies in the same
		/// plane, or else starts a new group. Groups and their members keep input order. Empty
		/// input gives an empty list of lists.
		/// </summary>
		public static ArrayList CalcPolygonGroupsByOnePlane(Polygon[] polygons) {
			ArrayList result = new ArrayList();
			foreach(Polygon polygon in polygons) {
				bool equalPlaneFound = false;
				foreach(ArrayList finded in result) {
					if(polygon.IsOnePlane((Polygon)finded[0])) {
						finded.Add(polygon);
						equalPlaneFound = true;
						break;
					}
				}
				if(!equalPlaneFound) {
					ArrayList added = new ArrayList();
					added.Add(polygon);
					result.Add(added);
				}
			}
			return result;
		}
		public static ArrayList CalcPolygonGroupsByOnePlane(Box[] boxes) {
			ArrayList list = new ArrayList();
			foreach(Box box in boxes)
				list.AddRange(box.GetPlanes());
			// ToArray with typeof(PlaneRectangle) requires every plane returned by GetPlanes to be
			// a PlaneRectangle. The array is then reinterpreted as Polygon[] through array
			// covariance.
			return CalcPolygonGroupsByOnePlane((Polygon[])(PlaneRectangle[])list.ToArray(typeof(PlaneRectangle)));
		}
		/// <summary>
		/// Rounds up to a power of two through the base-2 logarithm. For example, 100 gives log2 ≈
		/// 6.64, exponent 7, result 128.
		/// </summary>
		public static int CalcAlignedTextureSize(int size) {
			int exp = (int)Math.Ceiling(Math.Log(size, 2));
			return (int)Math.Pow(2, exp);
		}
		/// <summary>
		/// Caps the rounded size. For example, 300 with a maximum of 256 gives 256 instead of 512.
		/// </summary>
		public static int CalcAlignedTextureSize(int size, int maxSize) {
			int alignedSize = CalcAlignedTextureSize(size);
			return alignedSize <= maxSize ? alignedSize : maxSize;
		}
		/// <summary>
		/// A null polygon yields an empty region rather than null. The path is disposed once it has
		/// been unioned in.
		/// </summary>
		public static Region MakeRegion(IPolygon polygon) {
			Region result = GetEmptyRegion(); 
			if(polygon != null) {
				using(GraphicsPath path = polygon.GetPath()) {
					result.Union(path);
				}
			}
			return result;
		}
	}
}
