// Stand-in for the DevExpress.XtraCharts axis and diagram core that 011's axes build on: AxisBase,
// Axis, AxisRange (its min/max come from the series and 011's CorrectRange pads them), the gridline,
// tickmark, title and label holders, and Diagram / XYDiagram with their primary and secondary axes.
using System;
using System.Collections;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
	public abstract class AxisBase : ChartElementNamed {
		ScaleType scaleType = ScaleType.Numerical;
		AxisRange range;
		Diagram diagram;
		QualitativeMap quMap = new QualitativeMap();
		DateTimeMap dtMap;
		protected AxisBase(string name, Diagram diagram) : base(name, diagram) {
			this.diagram = diagram;
			dtMap = new DateTimeMap(this);
			range = CreateAxisRange();
			minorCount = DefaultMinorCount;
		}
		public Diagram Diagram { get { return diagram; } }
		public ScaleType ScaleType { get { return scaleType; } set { Changing(); scaleType = value; Changed(); } }
		public AxisRange Range { get { return range; } }
		internal QualitativeMap QuMap { get { return quMap; } }
		internal DateTimeMap DtMap { get { return dtMap; } }
		protected internal virtual bool IsValuesAxis { get { return false; } }
		protected internal virtual bool Vertical { get { return false; } }
		protected internal virtual int DefaultMinorCount { get { return 2; } }
		protected virtual double GridSpacingFactor { get { return 50.0; } }
		protected abstract AxisRange CreateAxisRange();
		/// <summary>
		/// The internal (double) form of an axis value: the value itself, the OLE date of a date or
		/// the index of a qualitative value.
		/// </summary>
		internal int MinorCount { get { return minorCount; } set { Changing(); minorCount = value; Changed(); } }
		internal virtual AxisLabel ActualLabel { get { return null; } }
		int minorCount;
		/// <summary>
		/// Date-time arguments in whole measure units (days) from a minimum date, and back.
		/// </summary>
		internal int GetRange(DateTime minDateTime, DateTime dateTime) {
			return (int)Math.Floor((dateTime - minDateTime).TotalDays);
		}
		internal DateTime GetDate(DateTime minDateTime, int range) {
			return minDateTime.AddDays(range);
		}
		protected internal double CalculateInternalValue(object value) {
			if(value is DateTime)
				return ((DateTime)value).ToOADate();
			if(value is string && scaleType == ScaleType.Qualitative)
				return quMap.GetValue((string)value);
			return Convert.ToDouble(value);
		}
		/// <summary>
		/// Back from the internal double to the object an argument of this scale holds.
		/// </summary>
		protected internal object GetNativeArgument(double value) {
			switch(scaleType) {
				case ScaleType.DateTime: return DateTime.FromOADate(value);
				case ScaleType.Qualitative: return quMap.GetString(value);
				default: return value;
			}
		}
		internal bool IsCompatibleWith(CustomAxisLabel label) {
			return label.AxisValue != null && (scaleType != ScaleType.DateTime || label.AxisValue is DateTime);
		}
		/// <summary>
		/// The interval between gridlines for the current range spread over the given length.
		/// </summary>
		protected internal double CalculateGridSpacing(double screenLength) {
			return new GridSpacingCalculator(range.MaxInternal - range.MinInternal, screenLength, GridSpacingFactor).Calculate();
		}
	}

	public abstract class Axis : AxisBase {
		AxisAlignment alignment;
		bool reverse;
		int thickness = 1;
		GridLines gridLines;
		Tickmarks tickmarks;
		AxisTitle title;
		AxisLabel label;
		CustomAxisLabelCollection customLabels;
		protected Axis(string name, XYDiagram diagram) : base(name, diagram) {
			alignment = DefaultAlignment;
			reverse = DefaultReverse;
			gridLines = CreateGridLines();
			tickmarks = CreateTickmarks();
			title = CreateAxisTitle();
			label = new AxisLabel(this);
			customLabels = new CustomAxisLabelCollection(this);
		}
		public virtual AxisAlignment Alignment { get { return alignment; } set { Changing(); alignment = value; Changed(); } }
		public bool Reverse { get { return reverse; } set { Changing(); reverse = value; Changed(); } }
		public new int MinorCount { get { return base.MinorCount; } set { base.MinorCount = value; } }
		public int Thickness { get { return thickness; } set { Changing(); thickness = value; Changed(); } }
		public GridLines GridLines { get { return gridLines; } }
		public Tickmarks Tickmarks { get { return tickmarks; } }
		public AxisTitle Title { get { return title; } }
		public AxisLabel Label { get { return label; } }
		internal override AxisLabel ActualLabel { get { return label; } }
		/// <summary>
		/// Gridlines at every multiple of the grid spacing within the range, for an axis drawn
		/// over the diagram bounds.
		/// </summary>
		internal AxisGridData CreateGridData(System.Drawing.Rectangle diagramBounds) {
			AxisGridData gridData = new AxisGridData(this);
			double spacing = CalculateGridSpacing(Vertical ? diagramBounds.Height : diagramBounds.Width);
			if(!double.IsNaN(spacing) && spacing > 0)
				for(double value = Math.Ceiling(Range.MinInternal / spacing) * spacing; value <= Range.MaxInternal; value += spacing)
					gridData.AddValue(value);
			customLabels.FillAxisGridData(gridData);
			gridData.Sort();
			gridData.CalculateMinorValues();
			return gridData;
		}
		internal AxisTextData CreateTextData(AxisGridData gridData) {
			AxisTextData textData = new AxisTextData(this);
			textData.Add(gridData);
			customLabels.FillAxisTextData(textData);
			textData.Sort();
			textData.CalculateLayout();
			return textData;
		}
		protected abstract AxisAlignment DefaultAlignment { get; }
		protected virtual bool DefaultReverse { get { return false; } }
		protected abstract GridLines CreateGridLines();
		protected abstract Tickmarks CreateTickmarks();
		protected abstract AxisTitle CreateAxisTitle();
		internal bool Contains(object obj) {
			return obj == gridLines || obj == tickmarks || obj == title || obj == label || obj == Range || customLabels.Contains(obj as CustomAxisLabel);
		}
		internal NearTextPosition GetNearTextPosition() {
			return Vertical ? NearTextPosition.Left : NearTextPosition.Bottom;
		}
	}

	public class Axis3D : AxisBase {
		AxisLabel3D label;
		protected Axis3D(string name, Diagram diagram) : base(name, diagram) {
			label = new AxisLabel3D(this);
		}
		public AxisLabel3D Label { get { return label; } }
		internal override AxisLabel ActualLabel { get { return label; } }
		protected override AxisRange CreateAxisRange() {
			return null;
		}
		/// <summary>
		/// Where the label of a value sits: on the axis line, moved off it by the distance.
		/// </summary>
		internal DiagramPoint GetLabelPoint(IXYDiagramMapping diagramMapping, double value, int distance) {
			DiagramPoint p = IsValuesAxis ? diagramMapping.GetDiagramPoint(Range.MinInternal, value) : diagramMapping.GetDiagramPoint(value, Range.MinInternal);
			if(IsValuesAxis)
				p.X -= distance;
			else
				p.Y += distance;
			return p;
		}
		internal NearTextPosition GetNearTextPosition(IXYDiagramMapping diagramMapping) {
			return IsValuesAxis ? NearTextPosition.Right : NearTextPosition.Top;
		}
	}
	public class AxisX3D : Axis3D {
		internal AxisX3D(Diagram diagram) : base("AxisX3D", diagram) {
		}
		protected override AxisRange CreateAxisRange() {
			return new AxisXRange(this);
		}
	}
	public class AxisY3D : Axis3D {
		internal AxisY3D(Diagram diagram) : base("AxisY3D", diagram) {
			IsValues = true;
		}
		internal bool IsValues;
		protected internal override bool IsValuesAxis { get { return IsValues; } }
		protected override AxisRange CreateAxisRange() {
			return new AxisYRange(this);
		}
	}

	/// <summary>
	/// The axis range: MinInternal/MaxInternal are taken over the given series, then padded by the
	/// subclass' CorrectRange.
	/// </summary>
	public abstract class AxisRange : ChartElement {
		AxisBase axis;
		double minInternal;
		double maxInternal;
		bool alwaysShowZeroLevel = true;
		bool auto = true;
		protected AxisRange(AxisBase axis) : base(axis) {
			this.axis = axis;
		}
		public AxisBase Axis { get { return axis; } }
		public bool AlwaysShowZeroLevel { get { return alwaysShowZeroLevel; } set { Changing(); alwaysShowZeroLevel = value; Changed(); } }
		public bool Auto { get { return auto; } set { Changing(); auto = value; Changed(); } }
		public bool ValueWithinRange(double value) {
			return value >= Math.Min(minInternal, maxInternal) && value <= Math.Max(minInternal, maxInternal);
		}
		public double MinInternal { get { return minInternal; } protected set { minInternal = value; } }
		public double MaxInternal { get { return maxInternal; } protected set { maxInternal = value; } }
		protected abstract object GetMinRange(Series series);
		protected abstract object GetMaxRange(Series series);
		protected abstract void CorrectRange(Series[] actualSeries);
		public void UpdateRange(Series[] actualSeries) {
			double min = double.NaN, max = double.NaN;
			foreach(Series series in actualSeries) {
				object seriesMin = GetMinRange(series);
				object seriesMax = GetMaxRange(series);
				if(seriesMin == null || seriesMax == null)
					continue;
				double valueMin = axis.CalculateInternalValue(seriesMin);
				double valueMax = axis.CalculateInternalValue(seriesMax);
				if(double.IsNaN(min) || valueMin < min)
					min = valueMin;
				if(double.IsNaN(max) || valueMax > max)
					max = valueMax;
			}
			minInternal = double.IsNaN(min) ? 0 : min;
			maxInternal = double.IsNaN(max) ? 0 : max;
			CorrectRange(actualSeries);
		}
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			AxisRange range = obj as AxisRange;
			if(range == null)
				return;
			minInternal = range.minInternal;
			maxInternal = range.maxInternal;
			alwaysShowZeroLevel = range.alwaysShowZeroLevel;
		}
	}

	public class AxisElementBase : ChartElement {
		bool visible = true;
		protected AxisElementBase(AxisBase axis) : base(axis) {
		}
		public AxisBase Axis { get { return (AxisBase)Owner; } }
		public bool Visible { get { return visible; } set { Changing(); visible = value; Changed(); } }
	}
	public abstract class GridLines : AxisElementBase {
		protected GridLines(Axis axis) : base(axis) {
		}
	}
	public class GridLinesX : GridLines {
		internal GridLinesX(Axis axis) : base(axis) {
		}
	}
	public class GridLinesY : GridLines {
		internal GridLinesY(Axis axis) : base(axis) {
		}
	}
	public class SecondaryGridLinesX : GridLinesX {
		internal SecondaryGridLinesX(Axis axis) : base(axis) {
		}
	}
	public class SecondaryGridLinesY : GridLinesY {
		internal SecondaryGridLinesY(Axis axis) : base(axis) {
		}
	}
	public abstract class Tickmarks : AxisElementBase {
		int length = 5;
		protected Tickmarks(Axis axis) : base(axis) {
		}
		public int Length { get { return length; } set { length = value; } }
	}
	public class TickmarksX : Tickmarks {
		internal TickmarksX(Axis axis) : base(axis) {
		}
	}
	public class TickmarksY : Tickmarks {
		internal TickmarksY(Axis axis) : base(axis) {
		}
	}
	public abstract class AxisTitle : AxisElementBase {
		string text;
		protected AxisTitle(Axis axis) : base(axis) {
			text = axis.Name;
		}
		public string Text { get { return text; } set { text = value; } }
	}
	public class AxisTitleX : AxisTitle {
		internal AxisTitleX(Axis axis) : base(axis) {
		}
	}
	public class AxisTitleY : AxisTitle {
		internal AxisTitleY(Axis axis) : base(axis) {
		}
	}
	public class AxisLabel : AxisElementBase {
		bool staggered;
		int angle;
		System.Drawing.Font font = new System.Drawing.Font("Tahoma", 8);
		internal AxisLabel(AxisBase axis) : base(axis) {
		}
		public System.Drawing.Font Font { get { return font; } set { font = value; } }
		internal string ConstructText(double value) {
			return Convert.ToString(Axis.GetNativeArgument(value), System.Globalization.CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// The room labels take across the axis: the tallest (or widest, on a vertical axis) text.
		/// </summary>
		internal int CalculateExtentForTextItems(INativeGraphics gr, AxisTextItem[] items) {
			int extent = 0;
			foreach(AxisTextItem item in items) {
				System.Drawing.SizeF size = gr.MeasureString(item.Text, new NativeFont(font));
				extent = Math.Max(extent, (int)Math.Ceiling(Axis.Vertical ? size.Width : size.Height));
			}
			return extent;
		}
		internal int CalculatePrimaryExtent(INativeGraphics gr, AxisTextItem[] primaryItems, AxisTextItem[] staggeredItems) {
			// The staggered items are not measured here, so staggered labels take no extra room;
			// with Staggered set, DevExpress lays axis labels out in two alternating rows, which
			// needs more room across the axis.
			return CalculateExtentForTextItems(gr, primaryItems);
		}
		/// <summary>
		/// The text box of one label, placed on the near side of its screen point.
		/// </summary>
		internal AxisLabelItemViewData CalculateLabelItemViewData(INativeGraphics gr, AxisTextItem item, DiagramPoint screenPoint, NearTextPosition position) {
			// Angle is not used here, so the box is always the size of the unrotated text;
			// DevExpress turns axis label text by its Angle.
			System.Drawing.Size size = System.Drawing.Size.Ceiling(gr.MeasureString(item.Text, new NativeFont(font)));
			int x = (int)Math.Round(screenPoint.X), y = (int)Math.Round(screenPoint.Y);
			switch(position) {
				case NearTextPosition.Left: x -= size.Width; y -= size.Height / 2; break;
				case NearTextPosition.Right: y -= size.Height / 2; break;
				case NearTextPosition.Top: x -= size.Width / 2; y -= size.Height; break;
				default: x -= size.Width / 2; break;
			}
			return new AxisLabelItemViewData(item.Text, screenPoint, new System.Drawing.Rectangle(x, y, size.Width, size.Height));
		}
		public bool Staggered { get { return staggered; } set { staggered = value; } }
		public int Angle { get { return angle; } set { angle = value; } }
	}
	public class AxisLabel3D : AxisLabel {
		AxisLabel3DPosition position;
		internal AxisLabel3D(AxisBase axis) : base(axis) {
		}
		public AxisLabel3DPosition Position { get { return position; } set { position = value; } }
	}

	public abstract class Diagram : ChartElement {
		protected Diagram(ChartElement owner) : base(owner) {
		}
		public Chart Chart { get { return Owner as Chart; } }
	}
	public class XYDiagram : Diagram {
		AxisX axisX;
		AxisY axisY;
		bool rotated;
		SecondaryAxisXCollection secondaryAxesX;
		SecondaryAxisYCollection secondaryAxesY;
		public XYDiagram(ChartElement owner) : base(owner) {
			axisX = CreateAxisX();
			axisY = new AxisY(this);
			secondaryAxesX = new SecondaryAxisXCollection(this);
			secondaryAxesY = new SecondaryAxisYCollection(this);
		}
		protected virtual AxisX CreateAxisX() {
			return new AxisX(this);
		}
		public AxisX AxisX { get { return axisX; } }
		public AxisY AxisY { get { return axisY; } }
		public bool Rotated { get { return rotated; } set { Changing(); rotated = value; Changed(); } }
		public SecondaryAxisXCollection SecondaryAxesX { get { return secondaryAxesX; } }
		public SecondaryAxisYCollection SecondaryAxesY { get { return secondaryAxesY; } }
		internal AxisXBase FindAxisXByName(string name) {
			return axisX.Name == name ? axisX : (AxisXBase)secondaryAxesX.GetAxisByName(name);
		}
		internal AxisYBase FindAxisYByName(string name) {
			return axisY.Name == name ? axisY : (AxisYBase)secondaryAxesY.GetAxisByName(name);
		}
	}
	public class GanttDiagram : XYDiagram {
		public GanttDiagram(ChartElement owner) : base(owner) {
		}
		protected override AxisX CreateAxisX() {
			return new GanttAxisX(this);
		}
	}
	public class SimpleDiagram3D : Diagram {
		int rotationAngleX;
		public SimpleDiagram3D(ChartElement owner) : base(owner) {
		}
		public int RotationAngleX { get { return rotationAngleX; } set { rotationAngleX = value; } }
	}
}

namespace DevExpress.XtraCharts.Native {
	/// <summary>
	/// Qualitative values in the order they were first seen; a value's internal form is its index.
	/// </summary>
	public class QualitativeMap {
		ArrayList values = new ArrayList();
		public void AddTail(string value) {
			if(!values.Contains(value))
				values.Add(value);
		}
		public double GetValue(string value) {
			AddTail(value);
			return values.IndexOf(value);
		}
		public string GetString(double value) {
			int index = (int)Math.Round(value);
			return index >= 0 && index < values.Count ? (string)values[index] : string.Empty;
		}
	}
}
