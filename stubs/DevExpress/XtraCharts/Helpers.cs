// Stand-in for the DevExpress.XtraCharts helper classes 011 calls: mapping and thickness helpers,
// hit-test parameters, the 3-D pie domain, the financial point layouts, the built-in palettes and
// appearance, and the ASP.NET control-builder base. Written from 011's calls.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraCharts.Native {
	public static class ThicknessUtils {
		/// <summary>
		/// A line of the thickness split round its centre pixel: 5 gives 2 and 2, 4 gives 2 and 1.
		/// </summary>
		public static void SplitToHalfs(int thickness, out int half1, out int half2) {
			half1 = thickness / 2;
			half2 = thickness - half1 - 1;
		}
		/// <summary>
		/// Hit testing makes thin lines at least 3 pixels wide.
		/// </summary>
		public static int GetActualThickness(int thickness, object element) {
			return Math.Max(thickness, 3);
		}
	}

	public static class MappingHelper {
		public static DiagramPoint GetScreenPoint(IAxisMapping axisMapping, double value, int selfOffset, int normalOffset) {
			return axisMapping.Projector.Project(axisMapping.GetDiagramPoint(value, selfOffset, normalOffset));
		}
	}

	public static class XYDiagramMappingHelper {
		public static Point GetScreenPointNoClipping(XYDiagramMapping mapping, double argument, double value) {
			return (Point)mapping.GetInterimPoint(argument, value, false);
		}
		public static bool PointInMappingBounds(XYDiagramMapping mapping, Point point) {
			Rectangle bounds = mapping.Bounds;
			bounds.Inflate(1, 1);
			return bounds.Contains(point);
		}
		/// <summary>
		/// An angle given for an upright diagram, turned a quarter for a rotated one.
		/// </summary>
		public static double CorrectAngle(XYDiagramMapping mapping, double angle) {
			return mapping.Rotated ? angle - Math.PI / 2 : angle;
		}
		public static Point ApplyXOffsetToPoint(XYDiagramMapping mapping, Point point, int offset) {
			return mapping.Rotated ? new Point(point.X, point.Y - offset) : new Point(point.X + offset, point.Y);
		}
		public static Point ApplyYOffsetToPoint(XYDiagramMapping mapping, Point point, int offset) {
			return mapping.Rotated ? new Point(point.X + offset, point.Y) : new Point(point.X, point.Y - offset);
		}
		/// <summary>
		/// The transform of the mapping: a quarter turn round the bounds' centre for a rotated one.
		/// </summary>
		public static Matrix GetTotalMatrix(XYDiagramMapping mapping) {
			Matrix matrix = new Matrix();
			if(mapping.Rotated) {
				Rectangle bounds = mapping.Bounds;
				matrix.RotateAt(-90, new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f));
			}
			return matrix;
		}
	}

	public static class MatrixTransform {
		public static DiagramPoint ApplyTransform(Matrix matrix, DiagramPoint point) {
			PointF[] points = new PointF[] { point };
			matrix.TransformPoints(points);
			return new DiagramPoint(points[0].X, points[0].Y, point.Z);
		}
	}

	public class DoubleComparer : IComparer {
		public int Compare(object x, object y) {
			return MathUtils.CompareDoubles((double)x, (double)y);
		}
	}

	/// <summary>
	/// What a hit-test region stands for: the object, an additional object (such as a point) and
	/// the region.
	/// </summary>
	public class HitTestParams {
		IHitTest hitTest;
		object additionalObject;
		Region region;
		public HitTestParams(IHitTest hitTest, object additionalObject, Rectangle bounds) : this(hitTest, additionalObject, new Region(bounds)) {
		}
		public HitTestParams(IHitTest hitTest, object additionalObject, Region region) {
			this.hitTest = hitTest;
			this.additionalObject = additionalObject;
			this.region = region;
		}
		public IHitTest HitTest { get { return hitTest; } }
		public object AdditionalObject { get { return additionalObject; } }
		public Region Region { get { return region; } }
	}

	/// <summary>
	/// The box a 3-D pie is drawn in: bounds, depth as a percent of the width, and a projection
	/// that turns the diagram by the diagram's X angle.
	/// </summary>
	public class SimpleDiagram3DDomain {
		Rectangle bounds;
		double depth;
		double angle;
		public SimpleDiagram3DDomain(SimpleDiagram3D diagram, Rectangle bounds, int depthPercent) {
			this.bounds = bounds;
			depth = bounds.Width * depthPercent / 100.0;
			angle = MathUtils.Degree2Radian(diagram == null ? 0 : diagram.RotationAngleX);
		}
		public double Depth { get { return depth; } }
		/// <summary>
		/// From centred coordinates (Y up) to the screen: Y and Z turned by the angle.
		/// </summary>
		public DiagramPoint Project(DiagramPoint p) {
			double y = p.Y * Math.Cos(angle) - p.Z * Math.Sin(angle);
			double z = p.Y * Math.Sin(angle) + p.Z * Math.Cos(angle);
			return new DiagramPoint(bounds.X + bounds.Width / 2.0 + p.X, bounds.Y + bounds.Height / 2.0 - y, z);
		}
	}

	#region financial layouts
	/// <summary>
	/// A stock point: the low-high line with open and close ticks, in the layout's points.
	/// </summary>
	public class StockSeriesPointLayout : FinancialSeriesPointLayout {
		public StockSeriesPointLayout() {
		}
		public StockSeriesPointLayout(Matrix transformMatrix, Point low, Point high, Point open, Point close, int lineThickness, int levelLineLength)
			: base(transformMatrix, low, high, open, close, lineThickness, levelLineLength) {
		}
		Point[] transformed = new Point[0];
		protected Point[] Transformed { get { return transformed; } }
		protected override void CalculateInternal(Matrix transformMatrix) {
			transformed = new Point[] { Low, High, Open, new Point(Open.X - LevelLineLengthOpen, Open.Y), Close, new Point(Close.X + LevelLineLengthClose, Close.Y) };
			transformMatrix.TransformPoints(transformed);
		}
		public override GraphicsCommand CreateGraphicsCommand(SeriesViewBase view, HitTestState state, Color color) {
			Color actualColor = GraphicUtils.GetColor(color, state);
			GraphicsCommand command = new ContainerGraphicsCommand();
			for(int i = 0; i + 1 < transformed.Length; i += 2)
				command.AddChildCommand(new PolylineGraphicsCommand(new DiagramPoint[] { transformed[i], transformed[i + 1] }, actualColor, LineThickness, LineCap.Flat, LineCap.Flat));
			return command;
		}
		public override GraphicsCommand CreateShadowGraphicsCommand(FinancialDrawOptions drawOptions, int shadowSize) {
			return null;
		}
	}
	/// <summary>
	/// A candle: the low-high wick and the open-close body.
	/// </summary>
	public class CandleStickSeriesPointLayout : StockSeriesPointLayout {
		public CandleStickSeriesPointLayout() {
		}
		public CandleStickSeriesPointLayout(Matrix transformMatrix, Point low, Point high, Point open, Point close, int lineThickness, int levelLineLength)
			: base(transformMatrix, low, high, open, close, lineThickness, levelLineLength) {
		}
		public override GraphicsCommand CreateGraphicsCommand(SeriesViewBase view, HitTestState state, Color color) {
			GraphicsCommand command = base.CreateGraphicsCommand(view, state, color);
			if(Transformed.Length == 6) {
				Point open = Transformed[2], close = Transformed[4];
				Rectangle body = Rectangle.FromLTRB(Math.Min(open.X, close.X) - LevelLineLengthOpen, Math.Min(open.Y, close.Y), Math.Max(open.X, close.X) + LevelLineLengthClose, Math.Max(open.Y, close.Y));
				command.AddChildCommand(new SolidRectangleGraphicsCommand(body, GraphicUtils.GetColor(color, state)));
			}
			return command;
		}
	}
	#endregion

	#region palettes and appearance
	public class RootAppearance {
		PointSeriesViewAppearance pointSeriesViewAppearance = new PointSeriesViewAppearance();
		public PointSeriesViewAppearance PointSeriesViewAppearance { get { return pointSeriesViewAppearance; } }
	}
	public class PointSeriesViewAppearance {
		MarkerAppearance markerAppearance = new MarkerAppearance();
		public MarkerAppearance MarkerAppearance { get { return markerAppearance; } }
	}
	public static class CommonUtils {
		static RootAppearance defaultAppearance = new RootAppearance();
		/// <summary>
		/// The appearance in force for an element: the stand-in has the default one only.
		/// </summary>
		public static RootAppearance GetActualAppearance(ChartElement element) {
			return defaultAppearance;
		}
	}
	#endregion
}

namespace DevExpress.XtraCharts.Native.Appearances {
	/// <summary>
	/// The built-in palettes: a few colours each, with a lighter second colour for gradients.
	/// </summary>
	static class PaletteBuilder {
		public static Palette Create(string name, params int[] argb) {
			Color[] colors = new Color[argb.Length];
			Color[] colors2 = new Color[argb.Length];
			for(int i = 0; i < argb.Length; i++) {
				colors[i] = Color.FromArgb(argb[i]);
				colors2[i] = GraphicUtils.CalcGradientColor(colors[i], Color.White, 0.5);
			}
			return new Palette(name, colors, colors2);
		}
	}
	public static class NatureColors {
		public static readonly Palette Palette = PaletteBuilder.Create("Nature Colors", unchecked((int)0xFF6B8E23), unchecked((int)0xFF8B4513), unchecked((int)0xFF4682B4), unchecked((int)0xFFDAA520));
	}
	public static class PastelKit {
		public static readonly Palette Palette = PaletteBuilder.Create("Pastel Kit", unchecked((int)0xFFAEC6CF), unchecked((int)0xFFFFB347), unchecked((int)0xFFB39EB5), unchecked((int)0xFF77DD77));
	}
	public static class InAFog {
		public static readonly Palette Palette = PaletteBuilder.Create("In A Fog", unchecked((int)0xFF708090), unchecked((int)0xFFA9A9A9), unchecked((int)0xFF778899), unchecked((int)0xFFC0C0C0));
	}
	public static class TerracottaPie {
		public static readonly Palette Palette = PaletteBuilder.Create("Terracotta Pie", unchecked((int)0xFFE2725B), unchecked((int)0xFFCD853F), unchecked((int)0xFFA0522D), unchecked((int)0xFFF4A460));
	}
	public static class NorthernLights {
		public static readonly Palette Palette = PaletteBuilder.Create("Northern Lights", unchecked((int)0xFF00A86B), unchecked((int)0xFF4169E1), unchecked((int)0xFF9370DB), unchecked((int)0xFF40E0D0));
	}
	public static class Chameleon {
		public static readonly Palette Palette = PaletteBuilder.Create("Chameleon", unchecked((int)0xFF32CD32), unchecked((int)0xFFFF8C00), unchecked((int)0xFF1E90FF), unchecked((int)0xFFDC143C));
	}
	public static class TheTrees {
		public static readonly Palette Palette = PaletteBuilder.Create("The Trees", unchecked((int)0xFF228B22), unchecked((int)0xFF8FBC8F), unchecked((int)0xFF556B2F), unchecked((int)0xFF6B8E23));
	}
}

namespace DevExpress.XtraCharts.Native {
	/// <summary>
	/// The ASP.NET control builder of chart elements: the tag's type name as given.
	/// </summary>
	public class CustomControlBuilder : System.Web.UI.ControlBuilder {
		IDictionary attribs;
		public IDictionary Attribs { get { return attribs; } }
		public override void Init(System.Web.UI.TemplateParser parser, System.Web.UI.ControlBuilder parentBuilder, Type type, string tagName, string id, IDictionary attribs) {
			base.Init(parser, parentBuilder, type, tagName, id, attribs);
			this.attribs = attribs;
		}
	}
	public static class ReflectionHelper {
		/// <summary>
		/// A type by name: first as given, then among the types of this assembly by full or short
		/// name.
		/// </summary>
		public static Type GetTypeByTypeName(string typeName) {
			Type type = Type.GetType(typeName);
			if(type != null)
				return type;
			foreach(Type item in typeof(ReflectionHelper).Assembly.GetTypes())
				if(item.FullName == typeName || item.Name == typeName)
					return item;
			return null;
		}
	}
}
