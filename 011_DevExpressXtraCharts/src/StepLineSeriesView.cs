/*
 * Draws a line series whose consecutive points are joined by one horizontal and one vertical
 * segment. GetPoints turns the laid-out points into a polyline by inserting a corner between each
 * pair. CalcStepPoint chooses that corner from the InvertedStep flag and, for chart points, the
 * diagram's rotation. The legend marker draws a sample step path across its bounds plus an inset
 * point marker. InvertedStep takes part in Assign, Equals and the Changing/Changed notifications,
 * and the nested converter lets designer serialization recreate the view through its parameterless
 * constructor.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Drawing;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Design;
using DevExpress.XtraCharts.Localization;
using DevExpress.Utils;
namespace DevExpress.XtraCharts {
	[
	DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")
	]
	[TypeConverter(typeof(StepLineSeriesView.TypeConverter))]
	public class StepLineSeriesView : LineSeriesView 
	{
		/// <summary>
		/// False puts the corner at the next point's X and the previous point's Y, and true swaps
		/// them.
		/// </summary>
		bool invertedStep = false;
		/// <summary>
		/// The corner is (pt2.X, pt1.Y) when invertedStep equals (rotated &amp;&amp; useDiagram),
		/// otherwise (pt1.X, pt2.Y); for example, pt1=(0,0) and pt2=(10,5), not inverted and not
		/// rotated, give (10,0). A rotated diagram with useDiagram true gives (0,5). The series
		/// owner's diagram must be an XYDiagram or the cast throws.
		/// </summary>
		private DiagramPoint CalcStepPoint(DiagramPoint pt1, DiagramPoint pt2, bool useDiagram) {
			bool rotated = ((XYDiagram)Series.Owner.Diagram).Rotated;
			if (!(invertedStep ^ (rotated && useDiagram)))
				return new DiagramPoint(pt2.X, pt1.Y);
			return new DiagramPoint(pt1.X, pt2.Y);
		}
		protected override DiagramPoint[] GetPoints(SeriesViewData data) {
			if (data.SeriesPointsViewData.Length == 0)
				return null;
			// n points need 2n−1 entries, one corner per adjacent pair; for example, 3 points give
			// 5.
			DiagramPoint[] points = new DiagramPoint[data.SeriesPointsViewData.Length * 2 - 1];
			SeriesPointViewData pointViewData = data.SeriesPointsViewData[0];
			PointSeriesPointLayout pointLayout = pointViewData.Layout as PointSeriesPointLayout;
			// If any point lacks a PointSeriesPointLayout, the whole polyline is null rather than
			// partial.
			if(pointLayout == null)
				return null;
			points[0] = pointLayout.Point;
			int index = 1;
			for(int i = 1; i < data.SeriesPointsViewData.Length; i++) {
				pointViewData = data.SeriesPointsViewData[i];
				pointLayout = pointViewData.Layout as PointSeriesPointLayout;
				if(pointLayout == null)
					return null;
				// Because index advances by two per pass, points[index − 1] is always the previous
				// real point, never a corner.
				points[index] = CalcStepPoint(points[index - 1], pointLayout.Point, true);
				index++;
				points[index++] = pointLayout.Point;
			}
			return points;
		}
		protected internal override bool LineAntialiasing { get { return false; } }
		protected internal override System.Drawing.Drawing2D.LineCap LineCap { get { return System.Drawing.Drawing2D.LineCap.Square; } }
		/// <summary>
		/// Returns null unless both option objects have the point and line types. The step line is
		/// added to the container before the point marker.
		/// </summary>
		protected override GraphicsCommand CreateLegendMarkerGraphicsCommandInternal(Rectangle bounds, DrawOptions seriesPointDrawOptions, DrawOptions seriesDrawOptions) {
			PointDrawOptions pointDrawOptions = seriesPointDrawOptions as PointDrawOptions;
			LineDrawOptions lineDrawOptions = seriesDrawOptions as LineDrawOptions;
			if(pointDrawOptions == null || lineDrawOptions == null)
				return null;
			ContainerGraphicsCommand container = new ContainerGraphicsCommand();
			GraphicsCommand lineCommand = CreateLineGraphicsCommand(bounds, lineDrawOptions);
			Rectangle pointerBounds = GraphicUtils.InflateRect(bounds, -2, -2);
			// The marker rectangle shrinks by 2 on each side, so 20×10 becomes 16×6; if
			// CheckRectangle rejects the result, a null child is added instead.
			GraphicsCommand pointerCommand = GraphicUtils.CheckRectangle(pointerBounds) ? CreatePointMarkerGraphicsCommandForLegendMarker(pointDrawOptions, pointerBounds) : null;
			container.AddChildCommand(lineCommand);
			container.AddChildCommand(pointerCommand);
			return container;
		}
		/// <summary>
		/// Builds a path from the top-left corner through the middle to the bottom-right pixel,
		/// with a step corner before each. For bounds (0,0,20,10), middleY is 4, p2=(9,4),
		/// p3=(19,9), and without inversion p12=(9,0) and p23=(19,4). Passing false ignores diagram
		/// rotation in the legend.
		/// </summary>
		private GraphicsCommand CreateLineGraphicsCommand(Rectangle bounds, LineDrawOptions lineDrawOptions) {
			int middleY = bounds.Top + (bounds.Height - 1) / 2;
			int lineThickness = GetLineThickness(1, lineDrawOptions);
			DiagramPoint p1 = bounds.Location;
			DiagramPoint p2 = new DiagramPoint(bounds.Left + (bounds.Width - 1) / 2, middleY);
			DiagramPoint p3 = new DiagramPoint(bounds.Right - 1, bounds.Bottom - 1);
			DiagramPoint p12 = CalcStepPoint(p1, p2, false);
			DiagramPoint p23 = CalcStepPoint(p2, p3, false);
			DiagramPoint[] points = {p1, p12, p2, p23, p3};
			ContainerGraphicsCommand container = new ContainerGraphicsCommand();
			// The shadow uses the same points in the shadow colour, is wrapped by
			// Shadow.CreateGraphicsCommand, and is added before the line.
			GraphicsCommand shadowCommand = lineDrawOptions.LineStyle.CreateGraphicsCommand(points, lineDrawOptions.Shadow.Color, lineThickness, LineCap, LineCap);
			shadowCommand = lineDrawOptions.Shadow.CreateGraphicsCommand(shadowCommand, 1);
			GraphicsCommand lineCommand = lineDrawOptions.LineStyle.CreateGraphicsCommand(points, MixSelfColor(lineDrawOptions.Color), lineThickness, LineCap, LineCap);
			container.AddChildCommand(shadowCommand);
			container.AddChildCommand(lineCommand);
			return container;
		}
		protected override ChartElement CreateObjectForClone() {
			return new StepLineSeriesView();
		}
		/// <summary>
		/// Each access builds a new Bitmap from the embedded resource stream.
		/// </summary>
		protected internal override Image Image { get { return new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.steplines.bmp")); } }
		protected internal override Image SmallImage { get { return new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.steplines_s.bmp")); } }
		protected internal override string StringId { get { return ChartLocalizer.GetString(ChartStringId.SvnStepLine); } }
		[DefaultValue(false)]
		[RefreshProperties(RefreshProperties.All)]
		[Description("Gets or sets a value that specifies the manner in which step lines connect data point markers.")]
		public bool InvertedStep {
			get { return invertedStep; }
			set {
				// Changing and Changed bracket the assignment even when the value does not differ.
				Changing();
				invertedStep = value;
				Changed();
			}
		}
		public StepLineSeriesView() {
		}
		/// <summary>
		/// The base state is always copied, while invertedStep is copied only from another
		/// StepLineSeriesView.
		/// </summary>
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			StepLineSeriesView view = obj as StepLineSeriesView;
			if(view == null)
				return;
			this.invertedStep = view.invertedStep;
		}
		/// <summary>
		/// Leaving invertedStep out keeps equal views' hashes equal, because Equals only adds a
		/// condition to the base result.
		/// </summary>
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public override bool Equals(object obj) {
			if(!base.Equals(obj))
				return false;
			// Reached only after base.Equals succeeds; the views are then also equal only if their
			// InvertedStep values match.
			StepLineSeriesView view = (StepLineSeriesView)obj;
			return this.invertedStep == view.invertedStep;
		}
		/// <summary>
		/// Reports InstanceDescriptor as a target and builds one from the public parameterless
		/// constructor with no arguments and isComplete false. Property values are therefore not
		/// contained in the descriptor.
		/// </summary>
		internal class TypeConverter : ExpandableObjectConverter {
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
				if (destinationType == typeof(InstanceDescriptor)) return true;
				return base.CanConvertTo(context, destinationType);
			}
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
				if(destinationType == typeof(InstanceDescriptor)) {
					ConstructorInfo constructor = typeof(StepLineSeriesView).GetConstructor(new Type[0]);
					return new InstanceDescriptor(constructor, null, false);
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
	}
}
