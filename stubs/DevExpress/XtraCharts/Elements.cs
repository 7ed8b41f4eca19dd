// Stand-in for the remaining DevExpress.XtraCharts elements 011 builds on: series labels and point
// options, percent options, markers, data filters, custom axis labels, titles, appearances and
// their XML helpers, hit testing, the diagram mappings and view-data bases, and the custom-draw
// event arguments. Written from 011's callers; plain values and plain arithmetic.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Xml;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
	#region labels and options
	public abstract class SimpleSeriesLabel : ChartElement {
		bool visible = true;
		Font font = new Font("Tahoma", 8);
		Color textColor = Color.Empty;
		CustomBorder border;
		Shadow shadow;
		protected SimpleSeriesLabel() {
			border = new CustomBorder(this, true);
			shadow = new Shadow(this);
		}
		public bool Visible { get { return visible; } set { Changing(); visible = value; Changed(); } }
		public Font Font { get { return font; } set { Changing(); font = value; Changed(); } }
		public Color TextColor { get { return textColor; } set { Changing(); textColor = value; Changed(); } }
		public CustomBorder Border { get { return border; } }
		public Shadow Shadow { get { return shadow; } }
		internal SeriesBase SeriesBase { get { return Owner != null ? Owner.Owner as SeriesBase : null; } }
		internal Series Series { get { return SeriesBase as Series; } }
		/// <summary>
		/// A point's label text: its argument or values (as the point options read them), or both.
		/// </summary>
		internal string ConstructText(SeriesPoint point, PointOptions options) {
			return options.ConstructText(point);
		}
		/// <summary>
		/// The label box: text in the computed bounds with the border round it.
		/// </summary>
		internal GraphicsCommand CreateGraphicsCommand(SeriesLabelViewData viewData, Color color) {
			if(!visible)
				return null;
			GraphicsCommand command = new ContainerGraphicsCommand();
			command.AddChildCommand(new BoundedTextGraphicsCommand(viewData.Text, new NativeFont(font), textColor.IsEmpty ? CalcLabelAutomaticColor(color) : textColor, true, viewData.Bounds, StringAlignment.Center, StringAlignment.Center));
			if(border.Visible)
				command.AddChildCommand(new BoundedRectangleGraphicsCommand(viewData.Bounds, border.Color.IsEmpty ? CalcLabelAutomaticColor(color) : border.Color, border.Thickness));
			return command;
		}
		protected void SetVisible(bool visible) {
			this.visible = visible;
		}
		protected virtual bool ShouldSerializeVisible() {
			return !visible;
		}
		/// <summary>
		/// The top-left corner of a box of the given size centred on the point.
		/// </summary>
		internal static PointF CalcBorderLeftTopPointForCenterDrawing(PointF point, SizeF textSize) {
			return new PointF(point.X - textSize.Width / 2, point.Y - textSize.Height / 2);
		}
		/// <summary>
		/// A label's automatic colour: the series colour, a little darker.
		/// </summary>
		protected internal Color CalcLabelAutomaticColor(Color color) {
			return Color.FromArgb(color.A, color.R * 3 / 4, color.G * 3 / 4, color.B * 3 / 4);
		}
		protected internal virtual SizeF CalcMaxBoundSize(SeriesLabelViewData viewData) {
			return viewData.TextSize;
		}
		protected internal virtual GraphicsCommand CreateConnectorGraphicsCommand(SeriesLabelViewData viewData, Color color) {
			return null;
		}
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			SimpleSeriesLabel label = obj as SimpleSeriesLabel;
			if(label == null)
				return;
			visible = label.visible;
			font = label.font;
			textColor = label.textColor;
			border.Assign(label.border);
			shadow.Assign(label.shadow);
		}
	}

	public class RangeBarSeriesLabel : SimpleSeriesLabel {
		RangeBarLabelKind kind = RangeBarLabelKind.TwoLabels;
		RangeBarLabelPosition position = RangeBarLabelPosition.Outside;
		int indent = 2;
		public RangeBarLabelKind Kind { get { return kind; } set { Changing(); kind = value; Changed(); } }
		public RangeBarLabelPosition Position { get { return position; } set { Changing(); position = value; Changed(); } }
		public int Indent { get { return indent; } set { Changing(); indent = value; Changed(); } }
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			RangeBarSeriesLabel label = obj as RangeBarSeriesLabel;
			if(label == null)
				return;
			kind = label.kind;
			position = label.position;
			indent = label.indent;
		}
	}

	public class PointOptions : ChartElement {
		PointView pointView = PointView.Values;
		public PointView PointView { get { return pointView; } set { Changing(); pointView = value; Changed(); } }
		SeriesBase seriesBase;
		internal SeriesBase SeriesBase { get { return seriesBase != null ? seriesBase : Owner != null ? Owner.Owner as SeriesBase : null; } set { seriesBase = value; } }
		/// <summary>
		/// This stub turns each value into text with invariant-culture ToString and applies no
		/// numeric format, unlike the library's point options, which format values through their
		/// numeric options.
		/// </summary>
		internal string ConstructText(SeriesPoint point) {
			string values = string.Join(", ", Array.ConvertAll(GetPointValues(point), delegate(object value) { return Convert.ToString(value, CultureInfo.InvariantCulture); }));
			switch(pointView) {
				case PointView.Argument: return point.Argument;
				case PointView.ArgumentAndValues: return point.Argument + ": " + values;
				default: return values;
			}
		}
		/// <summary>
		/// The values a point's text shows: its own values.
		/// </summary>
		protected virtual object[] GetPointValues(SeriesPoint point) {
			object[] values = new object[point.Values.Length];
			for(int i = 0; i < values.Length; i++)
				values[i] = point.Values[i];
			return values;
		}
		internal object[] GetValues(SeriesPoint point) {
			return GetPointValues(point);
		}
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			PointOptions options = obj as PointOptions;
			if(options != null)
				pointView = options.pointView;
		}
		public override bool Equals(object obj) {
			PointOptions options = obj as PointOptions;
			return options != null && options.GetType() == GetType() && options.pointView == pointView;
		}
		public override int GetHashCode() {
			return (int)pointView;
		}
	}
	public class StockPointOptions : PointOptions {
	}
	/// <summary>
	/// The options of one range-bar label: only the value its filter picks (the max, the min, or
	/// both).
	/// </summary>
	public class RangeBarPointOptions : PointOptions {
		ValueFilterMode filterMode;
		public RangeBarPointOptions() : this(ValueFilterMode.All) {
		}
		public RangeBarPointOptions(ValueFilterMode filterMode) {
			this.filterMode = filterMode;
		}
		protected override object[] GetPointValues(SeriesPoint point) {
			switch(filterMode) {
				case ValueFilterMode.Max: return new object[] { Math.Max(point.GetValue(0), point.GetValue(1)) };
				case ValueFilterMode.Min: return new object[] { Math.Min(point.GetValue(0), point.GetValue(1)) };
				default: return base.GetPointValues(point);
			}
		}
	}
	public class NumericOptions : ChartElement {
		NumericFormat format = NumericFormat.General;
		int precision = 2;
		public NumericFormat Format { get { return format; } set { Changing(); format = value; Changed(); } }
		public int Precision { get { return precision; } set { Changing(); precision = value; Changed(); } }
	}
	public class StripLimit : ChartElement {
		bool enabled = true;
		object axisValue;
		public bool Enabled { get { return enabled; } set { Changing(); enabled = value; Changed(); } }
		public object AxisValue { get { return axisValue; } set { Changing(); axisValue = value; Changed(); } }
	}

	public class PercentOptions : ChartElement {
		bool valueAsPercent = true;
		int valuePercentPrecision = 2;
		internal PercentOptions(ChartElement owner) : base(owner) {
		}
		public bool ValueAsPercent { get { return valueAsPercent; } set { Changing(); valueAsPercent = value; Changed(); } }
		public int ValuePercentPrecision { get { return valuePercentPrecision; } set { Changing(); valuePercentPrecision = value; Changed(); } }
		protected internal override bool ShouldSerialize() {
			return !valueAsPercent || valuePercentPrecision != 2;
		}
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			PercentOptions options = obj as PercentOptions;
			if(options == null)
				return;
			valueAsPercent = options.valueAsPercent;
			valuePercentPrecision = options.valuePercentPrecision;
		}
		public override bool Equals(object obj) {
			PercentOptions options = obj as PercentOptions;
			return options != null && options.valueAsPercent == valueAsPercent && options.valuePercentPrecision == valuePercentPrecision;
		}
		public override int GetHashCode() {
			return valuePercentPrecision;
		}
	}

	public abstract class Marker : ChartElement {
		MarkerKind kind = MarkerKind.Circle;
		PolygonFillStyle fillStyle;
		protected Marker() {
			fillStyle = new PolygonFillStyle(this);
		}
		public MarkerKind Kind { get { return kind; } set { Changing(); kind = value; Changed(); } }
		public PolygonFillStyle FillStyle { get { return fillStyle; } }
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			Marker marker = obj as Marker;
			if(marker == null)
				return;
			kind = marker.kind;
			fillStyle.Assign(marker.fillStyle);
		}
	}
	public class SimpleMarker : Marker {
		int size = 8;
		public int Size { get { return size; } set { Changing(); size = value; Changed(); } }
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			SimpleMarker marker = obj as SimpleMarker;
			if(marker != null)
				size = marker.size;
		}
	}
	#endregion

	public class DataFilter : ChartElement {
		string columnName;
		string dataTypeName;
		DataFilterCondition condition;
		object value;
		public DataFilter(string columnName, string dataTypeName, DataFilterCondition condition, object value) {
			this.columnName = columnName;
			this.dataTypeName = dataTypeName;
			this.condition = condition;
			this.value = value;
		}
		public string ColumnName { get { return columnName; } set { Changing(); columnName = value; Changed(); } }
		public string DataTypeName { get { return dataTypeName; } }
		public DataFilterCondition Condition { get { return condition; } }
		public object Value { get { return value; } }
		/// <summary>
		/// A filter needs a column name.
		/// </summary>
		internal bool CheckColumnName(string name) {
			return !string.IsNullOrEmpty(name);
		}
	}

	public class CustomAxisLabel : ChartElementNamed {
		object axisValue;
		bool visible = true;
		public CustomAxisLabel() {
		}
		public CustomAxisLabel(string name, object axisValue) : base(name) {
			this.axisValue = axisValue;
		}
		public object AxisValue { get { return axisValue; } set { Changing(); axisValue = value; Changed(); } }
		public bool Visible { get { return visible; } set { Changing(); visible = value; Changed(); } }
		/// <summary>
		/// A value given as text is read on the axis' scale.
		/// </summary>
		internal void UpdateAxisValue(Axis axis) {
			string text = axisValue as string;
			if(axis == null || text == null)
				return;
			if(axis.ScaleType == ScaleType.Numerical)
				axisValue = double.Parse(text, CultureInfo.InvariantCulture);
			else if(axis.ScaleType == ScaleType.DateTime)
				axisValue = DateTime.Parse(text, CultureInfo.InvariantCulture);
		}
		internal void FillAxisGridData(AxisGridData gridData) {
			gridData.AddValue(((AxisBase)Owner).CalculateInternalValue(axisValue));
		}
		internal void FillAxisTextData(AxisTextData textData) {
			textData.Add(((AxisBase)Owner).CalculateInternalValue(axisValue), Name);
		}
	}

	public class BackgroundImage : ChartElement {
		Image image;
		public Image Image { get { return image; } set { Changing(); image = value; Changed(); } }
	}

	public abstract class TitleBase : ChartElement {
		bool visible = true;
		Font font = new Font("Tahoma", 12);
		protected TitleBase(ChartElement owner) : base(owner) {
		}
		public bool Visible { get { return visible; } set { Changing(); visible = value; Changed(); } }
		public Font Font { get { return font; } set { Changing(); font = value; Changed(); } }
	}

	public enum NearTextPosition { Left, Top, Right, Bottom }
	public enum ValueFilterMode { All, Max, Min }
	public enum SeriesIncompatibilityType { ByArgumentScaleType, ByValueScaleType, ByViewType }

	#region custom-draw events
	public class CustomDrawSeriesEventArgs : EventArgs {
		Series series;
		DrawOptions seriesDrawOptions;
		public CustomDrawSeriesEventArgs(Series series, DrawOptions seriesDrawOptions) {
			this.series = series;
			this.seriesDrawOptions = seriesDrawOptions;
		}
		public Series Series { get { return series; } }
		public DrawOptions SeriesDrawOptions { get { return seriesDrawOptions; } }
	}
	public class CustomDrawSeriesPointEventArgs : CustomDrawSeriesEventArgs {
		SeriesPoint seriesPoint;
		DrawOptions seriesPointDrawOptions;
		public CustomDrawSeriesPointEventArgs(SeriesPoint seriesPoint, Series series, DrawOptions seriesPointDrawOptions) : base(series, seriesPointDrawOptions) {
			this.seriesPoint = seriesPoint;
			this.seriesPointDrawOptions = seriesPointDrawOptions;
		}
		public SeriesPoint SeriesPoint { get { return seriesPoint; } }
		public DrawOptions SeriesPointDrawOptions { get { return seriesPointDrawOptions; } }
	}
	public class HotTrackEventArgs : EventArgs {
		object obj;
		public HotTrackEventArgs(object obj) {
			this.obj = obj;
		}
		public object Object { get { return obj; } }
	}
	#endregion

	#region draw options
	public abstract class FinancialDrawOptions : DrawOptions {
		int levelLineLength = 4;
		int lineThickness = 2;
		protected FinancialDrawOptions() {
		}
		protected FinancialDrawOptions(FinancialSeriesViewBase view) : base(view) {
		}
		public int LevelLineLength { get { return levelLineLength; } set { levelLineLength = value; } }
		public int LineThickness { get { return lineThickness; } set { lineThickness = value; } }
		protected override void DeepClone(object obj) {
			base.DeepClone(obj);
			FinancialDrawOptions options = obj as FinancialDrawOptions;
			if(options == null)
				return;
			levelLineLength = options.levelLineLength;
			lineThickness = options.lineThickness;
		}
	}
	public class RangeBarDrawOptions : BarDrawOptions {
		protected RangeBarDrawOptions() {
		}
		internal RangeBarDrawOptions(RangeBarSeriesView view) : base(view) {
		}
		protected override DrawOptions CreateInstance() {
			return new RangeBarDrawOptions();
		}
	}
	#endregion
}

namespace DevExpress.XtraCharts.Native {
	#region appearances
	public abstract class AppearanceBase {
		public abstract void WriteToXml(XmlTextWriter xmlWriter);
		public abstract void ReadFromXml(XmlTextReader xmlReader);
	}
	/// <summary>
	/// Colours and fill styles as XML elements: a colour as its ARGB hex, a fill style as its mode.
	/// </summary>
	public static class XmlUtils {
		public static string Color2String(Color color) {
			return color.ToArgb().ToString("X8");
		}
		public static Color String2Color(string text) {
			return Color.FromArgb(int.Parse(text, NumberStyles.HexNumber));
		}
		public static void WriteColor(XmlTextWriter xmlWriter, Color color, string name) {
			xmlWriter.WriteElementString(name, Color2String(color));
		}
		public static Color ReadColor(XmlTextReader xmlReader, string name) {
			return String2Color(xmlReader.ReadElementString(name));
		}
		public static void WriteFillStyle(XmlTextWriter xmlWriter, FillStyleBase fillStyle, string name) {
			xmlWriter.WriteElementString(name, fillStyle.FillMode.ToString());
		}
		public static void ReadFillStyle(XmlTextReader xmlReader, FillStyleBase fillStyle, string name) {
			fillStyle.FillMode = (FillMode)Enum.Parse(typeof(FillMode), xmlReader.ReadElementString(name));
		}
	}
	#endregion

	#region hit testing
	/// <summary>
	/// The hit-test state of an object: normal, hot-tracked or selected, and the colour to draw it
	/// in (Empty: its own).
	/// </summary>
	public class HitTestState {
		Color actualColor = Color.Empty;
		bool normal = true;
		public bool Normal { get { return normal; } set { normal = value; } }
		public Color ActualColor { get { return actualColor; } set { actualColor = value; } }
	}
	/// <summary>
	/// The regions drawn for hit testing, with the objects they stand for; the last region
	/// containing a point wins.
	/// </summary>
	public class HitTestController {
		ArrayList regions = new ArrayList();
		ArrayList objects = new ArrayList();
		public void Register(HitTestParams hitTestParams) {
			regions.Add(hitTestParams.Region);
			objects.Add(hitTestParams);
		}
		public object HitTest(Point point) {
			for(int i = regions.Count - 1; i >= 0; i--)
				if(((Region)regions[i]).IsVisible(point))
					return objects[i];
			return null;
		}
		public void Clear() {
			regions.Clear();
			objects.Clear();
		}
	}
	#endregion

	#region mappings and view data
	/// <summary>
	/// Maps (argument, value) of an XY diagram onto screen points of its bounds, through the
	/// ranges of its two axes.
	/// </summary>
	public class XYDiagramMapping : IXYDiagramMapping, IXYDiagramProjector {
		Rectangle bounds;
		double minArgument, maxArgument, minValue, maxValue;
		bool rotated;
		public XYDiagramMapping(Rectangle bounds, double minArgument, double maxArgument, double minValue, double maxValue, bool rotated) {
			this.bounds = bounds;
			this.minArgument = minArgument;
			this.maxArgument = maxArgument;
			this.minValue = minValue;
			this.maxValue = maxValue;
			this.rotated = rotated;
		}
		public Rectangle Bounds { get { return bounds; } }
		public IXYDiagramProjector Projector { get { return this; } }
		public DiagramPoint Project(DiagramPoint diagramPoint) {
			return diagramPoint;
		}
		public DiagramPoint GetDiagramPoint(double argument, double value) {
			double a = (argument - minArgument) / (maxArgument - minArgument);
			double v = (value - minValue) / (maxValue - minValue);
			if(rotated)
				return new DiagramPoint(bounds.Left + v * bounds.Width, bounds.Bottom - a * bounds.Height);
			return new DiagramPoint(bounds.Left + a * bounds.Width, bounds.Bottom - v * bounds.Height);
		}
		/// <summary>
		/// The diagram point of (argument, value), clipped to the bounds unless noClipping.
		/// </summary>
		public DiagramPoint GetInterimPoint(double argument, double value, bool clipping) {
			DiagramPoint p = GetDiagramPoint(argument, value);
			if(clipping) {
				p.X = Math.Max(bounds.Left, Math.Min(bounds.Right, p.X));
				p.Y = Math.Max(bounds.Top, Math.Min(bounds.Bottom, p.Y));
			}
			return p;
		}
		public bool Rotated { get { return rotated; } }
	}
	/// <summary>
	/// Projects 3-D diagram points to the screen by a plain oblique projection.
	/// </summary>
	public class XYDiagram3DCoordsCalculator : IXYDiagramProjector {
		double width, height, depth;
		public XYDiagram3DCoordsCalculator(double width, double height, double depth) {
			this.width = width;
			this.height = height;
			this.depth = depth;
		}
		public double Width { get { return width; } }
		public double Height { get { return height; } }
		public double Depth { get { return depth; } }
		public DiagramPoint Project(DiagramPoint p) {
			return new DiagramPoint(p.X + p.Z / 2, height - p.Y + p.Z / 2, p.Z);
		}
		public DiagramPoint GetDiagramPoint(double argument, double value) {
			return new DiagramPoint(argument, value, 0);
		}
		public DiagramPoint GetDiagramPoint(Series series, double argument, double value) {
			return GetDiagramPoint(argument, value);
		}
	}
	public abstract class DiagramViewData {
		Rectangle bounds;
		protected DiagramViewData(Rectangle bounds) {
			this.bounds = bounds;
		}
		public Rectangle Bounds { get { return bounds; } }
		public virtual Rectangle MappingBoundsForLegend { get { return bounds; } }
	}
	public abstract class Diagram3DViewData : DiagramViewData {
		protected Diagram3DViewData(Rectangle bounds) : base(bounds) {
		}
	}
	/// <summary>
	/// The inner box of a 3-D diagram: its back (far) and fore (near) planes.
	/// </summary>
	public class DiagramBox {
		ZPlaneRectangle back, fore;
		public DiagramBox(ZPlaneRectangle back, ZPlaneRectangle fore) {
			this.back = back;
			this.fore = fore;
		}
		public ZPlaneRectangle Back { get { return back; } }
		public ZPlaneRectangle Fore { get { return fore; } }
	}
	public class XYDiagram3DViewData : Diagram3DViewData {
		ZPlaneRectangle back;
		DiagramBox inner;
		public XYDiagram3DViewData(Rectangle bounds, ZPlaneRectangle back, DiagramBox inner) : base(bounds) {
			this.back = back;
			this.inner = inner;
		}
		public ZPlaneRectangle Back { get { return back; } }
		public DiagramBox Inner { get { return inner; } }
	}
	public class Axis3DViewDataContainer {
		Axis3D axis;
		AxisTextData textData;
		public Axis3DViewDataContainer(Axis3D axis, AxisTextData textData) {
			this.axis = axis;
			this.textData = textData;
		}
		public Axis3D Axis { get { return axis; } }
		public AxisTextData TextData { get { return textData; } }
	}
	/// <summary>
	/// The room a diagram's surroundings take from each side of its bounds; each Update keeps the
	/// larger need.
	/// </summary>
	public class RectangleCorrection {
		int left, top, right, bottom;
		public int Left { get { return left; } }
		public int Top { get { return top; } }
		public int Right { get { return right; } }
		public int Bottom { get { return bottom; } }
		public void Update(int left, int top, int right, int bottom) {
			this.left = Math.Max(this.left, left);
			this.top = Math.Max(this.top, top);
			this.right = Math.Max(this.right, right);
			this.bottom = Math.Max(this.bottom, bottom);
		}
		/// <summary>
		/// How far the rectangle sticks out of the bounds on each side.
		/// </summary>
		public void Update(Rectangle rect) {
			Update(Math.Max(0, bounds.Left - rect.Left), Math.Max(0, bounds.Top - rect.Top), Math.Max(0, rect.Right - bounds.Right), Math.Max(0, rect.Bottom - bounds.Bottom));
		}
		Rectangle bounds;
		public RectangleCorrection(Rectangle bounds) {
			this.bounds = bounds;
		}
	}
	public class TaskLinkLayout {
		DiagramPoint[] points;
		public TaskLinkLayout(DiagramPoint[] points) {
			this.points = points;
		}
		public DiagramPoint[] Points { get { return points; } }
	}
	#endregion

	public class DefaultSwitchException : Exception {
		public DefaultSwitchException() : base("Unexpected value in a switch statement.") {
		}
	}
}
