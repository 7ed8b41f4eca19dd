// Stand-in for the DevExpress.XtraCharts data core that 011 computes on: the chart, its series and
// their points, the point collections and relations, the argument scale and the palette. Written
// from 011's callers; values are held as given and read back plainly.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
	/// <summary>
	/// Holds the chart, its series, their points and point relations, and the palette as plain
	/// fields that are read back as set. Chart.AddSeries gives an XY view the diagram's primary
	/// axes where it has none, then lets the view check itself before the series is stored.
	/// Chart.CalculateInteractions groups series by exact view class in first-seen order. For each
	/// group, the first series' view prepares the whole group, then every view in it computes its
	/// interaction and then its min and max values. PointScale turns a point's argument into a
	/// number by the series' scale type: parsed invariant text, an OLE date, or a qualitative map
	/// entry.
	/// </summary>
	public abstract class SeriesBase : ChartElement {
		SeriesViewBase view;
		SimpleSeriesLabel label;
		bool showInLegend = true;
		protected SeriesBase(SeriesViewBase view) {
			View = view;
		}
		public new Chart Owner { get { return (Chart)base.Owner; } }
		public SeriesViewBase View {
			get { return view; }
			set {
				Changing();
				view = value;
				if(view != null) {
					view.SetOwner(this);
					label = view.Label;
				}
				Changed();
			}
		}
		public SimpleSeriesLabel Label { get { return label; } }
		public bool ShowInLegend { get { return showInLegend; } set { showInLegend = value; } }
		internal PointOptions PointOptions { get { return view.PointOptions; } }
	}

	public class Series : SeriesBase, IHitTest {
		HitTestState state = new HitTestState();
		string name;
		ScaleType argumentScaleType = ScaleType.Qualitative;
		SeriesPointCollection points;
		PointScale pointScale;
		public Series(string name, SeriesViewBase view) : base(view) {
			this.name = name;
			points = new SeriesPointCollection(this);
			pointScale = new PointScale(this);
		}
		public string Name { get { return name; } set { name = value; } }
		public ScaleType ArgumentScaleType { get { return argumentScaleType; } set { argumentScaleType = value; } }
		public SeriesPointCollection Points { get { return points; } }
		internal SeriesPointCollection ActualPoints { get { return points; } }
		internal PointScale PointScale { get { return pointScale; } }
		internal string ActualLegendText { get { return name; } }
		object IHitTest.Object { get { return this; } }
		HitTestState IHitTest.State { get { return state; } }
		/// <summary>
		/// The stand-in binds no data source, so there are no bound points to drop.
		/// </summary>
		internal void ClearBoundPoints() {
		}
		internal SeriesPoint[] GetDisplayPoints() {
			return View.GetDisplayPoints();
		}
		/// <summary>
		/// The legend marker of the series (or of one point): the view's marker in the bounds.
		/// </summary>
		internal GraphicsCommand CreateLegendItemGraphicsCommand(Rectangle bounds, DrawOptions pointDrawOptions, DrawOptions seriesDrawOptions, SeriesPoint point) {
			GraphicsCommand command = new ContainerGraphicsCommand();
			command.AddChildCommand(View.CreateShadowGraphicsCommandForLegendMarker(bounds, pointDrawOptions, seriesDrawOptions));
			command.AddChildCommand(View.CreateGraphicsCommandForLegendMarker(bounds, pointDrawOptions, seriesDrawOptions));
			return command;
		}
		internal object MinValue { get { return View.MinValue; } }
		internal object MaxValue { get { return View.MaxValue; } }
		internal object ValuesMinimum() {
			object result = null;
			foreach(SeriesPoint point in points)
				if(result == null || point.GetValue(0) < (double)result)
					result = point.GetValue(0);
			return result;
		}
		internal object ValuesMaximum() {
			object result = null;
			foreach(SeriesPoint point in points)
				if(result == null || point.GetValue(0) > (double)result)
					result = point.GetValue(0);
			return result;
		}
	}

	/// <summary>
	/// The internal (double) argument of a point on its series' argument scale.
	/// </summary>
	public class PointScale {
		Series series;
		QualitativeMap map = new QualitativeMap();
		public PointScale(Series series) {
			this.series = series;
		}
		public double GetPointArgument(SeriesPoint point) {
			switch(series.ArgumentScaleType) {
				case ScaleType.Numerical:
					return double.Parse(point.Argument, CultureInfo.InvariantCulture);
				case ScaleType.DateTime:
					return point.DateTimeArgument.ToOADate();
				default:
					return map.GetValue(point.Argument);
			}
		}
		public object MinArgument { get { return Extreme(-1); } }
		public object MaxArgument { get { return Extreme(1); } }
		object Extreme(int sign) {
			double result = double.NaN;
			foreach(SeriesPoint point in series.ActualPoints) {
				double argument = GetPointArgument(point);
				if(double.IsNaN(result) || Math.Sign(argument - result) == sign)
					result = argument;
			}
			return double.IsNaN(result) ? null : (object)result;
		}
	}

	public class SeriesPoint : ChartElement {
		static int lastID;
		string argument;
		DateTime dateTimeArgument;
		double[] values;
		DateTime[] dateTimeValues;
		int seriesPointID = ++lastID;
		SeriesPointRelationCollection relations;
		public SeriesPoint(object argument, params object[] values) {
			if(argument is DateTime)
				dateTimeArgument = (DateTime)argument;
			this.argument = Convert.ToString(argument, CultureInfo.InvariantCulture);
			this.values = new double[values.Length];
			dateTimeValues = new DateTime[values.Length];
			for(int i = 0; i < values.Length; i++) {
				if(values[i] is DateTime) {
					dateTimeValues[i] = (DateTime)values[i];
					this.values[i] = dateTimeValues[i].ToOADate();
				}
				else
					this.values[i] = Convert.ToDouble(values[i], CultureInfo.InvariantCulture);
			}
			relations = new SeriesPointRelationCollection(this);
		}
		public Series Series { get { return Owner as Series; } }
		public string Argument { get { return argument; } }
		public DateTime DateTimeArgument { get { return dateTimeArgument; } }
		public double[] Values { get { return values; } }
		public DateTime[] DateTimeValues { get { return dateTimeValues; } }
		public int SeriesPointID { get { return seriesPointID; } }
		public SeriesPointRelationCollection Relations { get { return relations; } }
		public double GetValue(int index) {
			return values[index];
		}
		public string GetValueString(int index) {
			return index < values.Length ? values[index].ToString(CultureInfo.InvariantCulture) : string.Empty;
		}
	}

	public class SeriesPointCollection : ChartCollectionBase {
		internal SeriesPointCollection(Series series) : base(series) {
		}
		public SeriesPoint this[int index] { get { return (SeriesPoint)List[index]; } }
		public int Add(SeriesPoint point) {
			return base.Add(point);
		}
		public void AddRange(SeriesPoint[] points) {
			base.AddRange(points);
		}
		public bool Contains(SeriesPoint point) {
			return base.Contains(point);
		}
		public int IndexOf(SeriesPoint point) {
			return base.IndexOf(point);
		}
		public SeriesPoint GetByID(int id) {
			foreach(SeriesPoint point in this)
				if(point.SeriesPointID == id)
					return point;
			return null;
		}
		public SeriesPoint[] ToArray() {
			return (SeriesPoint[])InnerList.ToArray(typeof(SeriesPoint));
		}
	}

	public class SeriesPointRelationCollection : ChartCollectionBase {
		internal SeriesPointRelationCollection(SeriesPoint point) : base(point) {
		}
		public SeriesPoint ParentPoint { get { return (SeriesPoint)Owner; } }
		internal Series Series { get { return ParentPoint.Series; } }
		public Relation this[int index] { get { return (Relation)List[index]; } }
		public int Add(Relation relation) {
			TestPoint(relation.ChildPoint);
			return base.Add(relation);
		}
		/// <summary>
		/// A child must be another point of the parent's series.
		/// </summary>
		internal void TestPoint(SeriesPoint point) {
			if(point == null || point == ParentPoint || (Series != null && !Series.Points.Contains(point)))
				throw new ArgumentException("The child point must be another point of the parent point's series.");
		}
		public Relation GetByChildSeriesPoint(SeriesPoint point) {
			foreach(Relation relation in this)
				if(relation.ChildPointID == point.SeriesPointID)
					return relation;
			return null;
		}
	}

	public class TaskLink : Relation {
		TaskLinkType linkType = TaskLinkType.FinishToStart;
		public TaskLink() {
		}
		public TaskLink(SeriesPoint childPoint) : base(childPoint) {
		}
		public TaskLinkType LinkType { get { return linkType; } set { Changing(); linkType = value; Changed(); } }
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			TaskLink link = obj as TaskLink;
			if(link != null)
				linkType = link.linkType;
		}
	}

	public class TaskLinkOptions : ChartElement {
		Color color = Color.Empty;
		int thickness = 1;
		public Color Color { get { return color; } set { color = value; } }
		public int Thickness { get { return thickness; } set { thickness = value; } }
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			TaskLinkOptions options = obj as TaskLinkOptions;
			if(options == null)
				return;
			color = options.color;
			thickness = options.thickness;
		}
	}

	/// <summary>
	/// A named list of colour pairs; series and points take them by index, round the list.
	/// </summary>
	public class Palette {
		string name;
		Color[] colors;
		Color[] colors2;
		public Palette(string name, Color[] colors, Color[] colors2) {
			this.name = name;
			this.colors = colors;
			this.colors2 = colors2;
		}
		public string Name { get { return name; } }
		public int Count { get { return colors.Length; } }
		public Color GetColor(int index) {
			return colors[(index < 0 ? 0 : index) % colors.Length];
		}
		public Color GetColor2(int index) {
			return colors2[(index < 0 ? 0 : index) % colors2.Length];
		}
	}
}

namespace DevExpress.XtraCharts.Native {
	public static class SeriesViewFactory {
		static readonly Type[] viewTypes = new Type[] { typeof(SideBySideBarSeriesView), typeof(StackedBarSeriesView), typeof(FullStackedBarSeriesView),
			typeof(PieSeriesView), typeof(PointSeriesView), typeof(LineSeriesView), typeof(StepLineSeriesView), typeof(AreaSeriesView), typeof(StackedAreaSeriesView),
			typeof(FullStackedAreaSeriesView), typeof(StockSeriesView), typeof(CandleStickSeriesView), null, typeof(OverlappedRangeBarSeriesView), null,
			typeof(OverlappedGanttSeriesView), typeof(ManhattanBarSeriesView), typeof(Pie3DSeriesView) };
		/// <summary>
		/// The ViewType whose number is the view class' place in the table.
		/// </summary>
		public static ViewType GetViewType(SeriesViewBase view) {
			int index = Array.IndexOf(viewTypes, view.GetType());
			if(index < 0)
				throw new SeriesViewFactoryException(view.GetType().Name);
			return (ViewType)index;
		}
	}

	/// <summary>
	/// The chart: its diagram, series, palette and the layout repository the views share.
	/// </summary>
	public class Chart : ChartElement {
		Diagram diagram;
		ArrayList series = new ArrayList();
		Palette palette = new Palette("Default",
			new Color[] { Color.SteelBlue, Color.IndianRed, Color.OliveDrab, Color.Goldenrod, Color.MediumPurple, Color.Teal },
			new Color[] { Color.LightSteelBlue, Color.MistyRose, Color.PaleGreen, Color.LemonChiffon, Color.Lavender, Color.PaleTurquoise });
		LayoutRepository layoutRepository = new LayoutRepository();
		IChartContainer container;
		public Chart(IChartContainer container) {
			this.container = container;
		}
		public IChartContainer Container { get { return container; } }
		public Diagram Diagram {
			get { return diagram; }
			set {
				diagram = value;
				if(diagram != null)
					diagram.SetOwner(this);
			}
		}
		public Palette Palette { get { return palette; } set { palette = value; } }
		public ArrayList Series { get { return series; } }
		internal Series[] ActualSeries { get { return (Series[])series.ToArray(typeof(Series)); } }
		public LayoutRepository LayoutRepository { get { return layoutRepository; } }
		/// <summary>
		/// Adds the series; an XY view without axes gets the diagram's primary axes.
		/// </summary>
		public void AddSeries(Series item) {
			item.SetOwner(this);
			XYDiagramSeriesViewBase view = item.View as XYDiagramSeriesViewBase;
			XYDiagram xyDiagram = diagram as XYDiagram;
			if(view != null && xyDiagram != null) {
				if(view.AxisX == null)
					view.SetAxisX(xyDiagram.AxisX);
				if(view.AxisY == null)
					view.SetAxisY(xyDiagram.AxisY);
			}
			item.View.CheckOnAddingSeries();
			series.Add(item);
		}
		/// <summary>
		/// The interaction pass the views take part in (stacking, full stacking), then each series'
		/// value range.
		/// </summary>
		public void CalculateInteractions() {
			Series[] actualSeries = ActualSeries;
			Hashtable groups = new Hashtable();
			ArrayList keys = new ArrayList();
			foreach(Series item in actualSeries) {
				Type key = item.View.GetType();
				if(!groups.Contains(key)) {
					groups[key] = new ArrayList();
					keys.Add(key);
				}
				((ArrayList)groups[key]).Add(item);
			}
			foreach(Type key in keys) {
				Series[] group = (Series[])((ArrayList)groups[key]).ToArray(typeof(Series));
				group[0].View.PrepareCalculateInteraction(group);
				foreach(Series item in group) {
					item.View.CalculateInteraction();
					item.View.CalcMinMaxValues();
				}
			}
		}
		public Bitmap CreateBitmap(Size size) {
			return new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
		}
	}
}
