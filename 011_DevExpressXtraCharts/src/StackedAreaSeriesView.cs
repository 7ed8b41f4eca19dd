/*
 * Implements the stacked area series view. All stacking arithmetic is delegated to a
 * StackedAlgorithm, which supplies per-argument values, zero lines and axis min/max. Before
 * interaction is calculated, PrepareCalculateInteraction clears summary data for all series.
 * CalculateInteraction then builds this series' display points, aligned to every argument in the
 * summary hashtable stored in the chart's layout repository. Arguments the series lacks are filled
 * with zero points at the outer edges and linearly interpolated values inside. Drawing happens
 * through legend markers and label view data; the per-point graphics commands are null.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using DevExpress.Utils.Serializing;
using DevExpress.XtraCharts.Native;
namespace DevExpress.XtraCharts {
	/// <summary>
	/// Represents a series view of the StackedArea series type.
	/// </summary>
    [DesignerSerializer(typeof(DevExpress.XtraCharts.Design.ChartItemSerializer), typeof(CodeDomSerializer)), 
    TypeConverter(typeof(StackedAreaSeriesView.TypeConverter))]
	public class StackedAreaSeriesView : AreaSeriesViewBase {
		#region nested classes
        internal class TypeConverter : ExpandableObjectConverter {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
                if(destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                    return true;
                return base.CanConvertTo(context, destinationType);
            }
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
                if(destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) {
                    Type type = typeof(StackedAreaSeriesView);
                    System.Reflection.ConstructorInfo ci = type.GetConstructor(new Type[0]);
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
		#endregion
		/// <summary>
		/// The algorithm comes from the overridable CreateStackedAlgorithm in the constructor. Its
		/// min/max are reset there, so MinValue and MaxValue start out consistent.
		/// </summary>
		StackedAlgorithm stackedAlgorithm;
		/// <summary>
		/// Hidden from designers and editors; it always returns null because this view has no
		/// markers.
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		NonTestableProperty
		]
		[Browsable(false)]
		public Marker MarkerOptions { get { return null; } }
		/// <summary>
		/// Hidden and fixed at false, so this view never colours each point separately.
		/// </summary>
		[
		NonTestableProperty, 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		[Browsable(false)]
		public bool ColorEach { get { return false; } }
		protected internal override byte DefaultTransparency { get { return 0; } }
		/// <summary>
		/// A NaN minimum from the algorithm is reported as null and not as a number; MaxValue below
		/// follows the same rule.
		/// </summary>
		protected internal override object MinValue {
			get {
				return !double.IsNaN(stackedAlgorithm.MinValue) ? (object)stackedAlgorithm.MinValue : (object)null;
			}
		}
		protected internal override object MaxValue {
			get {
				return !double.IsNaN(stackedAlgorithm.MaxValue) ? (object)stackedAlgorithm.MaxValue : (object)null;
			}
		}
		protected internal override bool DateTimeValuesSupported { get { return false; } }
		/// <summary>
		/// Each get builds a new Bitmap from an embedded resource stream, so callers receive a
		/// separate image every time.
		/// </summary>
		protected internal override System.Drawing.Image Image { get { return new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.stackedareas.bmp")); } }
		protected internal override System.Drawing.Image SmallImage { get { return new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.stackedareas_s.bmp")); } }
		protected internal override string StringId { get { return DevExpress.XtraCharts.Localization.ChartLocalizer.GetString(Localization.ChartStringId.SvnStackedArea); } }
		protected internal StackedAlgorithm StackedAlgorithm { get { return stackedAlgorithm; } }
		/// <summary>
		/// Starts as an empty array, so GetDisplayPoints returns no points rather than null before
		/// CalculateInteraction has run.
		/// </summary>
		SeriesPoint[] displayPoints = new SeriesPoint[0];
		/// <summary>
		/// CreateStackedAlgorithm is virtual and runs here, before the body of any subclass
		/// constructor. An override must not rely on fields that the subclass sets in its
		/// constructor.
		/// </summary>
		public StackedAreaSeriesView() {
			this.stackedAlgorithm = CreateStackedAlgorithm();
			this.stackedAlgorithm.ResetMinMaxValues();
		}
		protected override ChartElement CreateObjectForClone() {
			return new StackedAreaSeriesView();
		}
		/// <summary>
		/// Looks up the algorithm's entry for the point's numeric argument; GetZeroValue reads
		/// ZeroValue from the same entry.
		/// </summary>
		protected internal override double GetActualValue(SeriesPoint seriesPoint) {
			return stackedAlgorithm[Series.PointScale.GetPointArgument(seriesPoint)].Value;
		}
		protected internal override double GetZeroValue(SeriesPoint seriesPoint) {
			return stackedAlgorithm[Series.PointScale.GetPointArgument(seriesPoint)].ZeroValue;
		}
		protected internal override void CalcMinMaxValues() {
			stackedAlgorithm.CalcMinMaxValues();
		}
		protected virtual StackedAlgorithm CreateStackedAlgorithm() {
			return new StackedAlgorithm(false);
		}
		/// <summary>
		/// Clears summary data for the whole set of series before CalculateInteraction runs on any
		/// one of them.
		/// </summary>
		protected internal override void PrepareCalculateInteraction(Series[] series) {
			StackedAlgorithm.ClearSummaryHash(series);
		}
		/// <summary>
		/// Display points are rebuilt first, then the algorithm computes this series' share of the
		/// interaction.
		/// </summary>
		protected internal override void CalculateInteraction() {
			displayPoints = CalculateDisplayPoints();
			stackedAlgorithm.CalculateInteractionForIndividualSeries(Series);
		}
		/// <summary>
		/// Example: arguments [1,2,3,4,5] and points at 2 (value 10) and 4 (value 30). After
		/// matching, the array is [null,p2,null,p4,null]. The edges become zero points at 1 and 5,
		/// and argument 3 is interpolated to 10+(30-10)*(3-2)/(4-2)=20.
		/// </summary>
		SeriesPoint[] CalculateDisplayPoints() {
			SeriesPoint[] points = Series.ActualPoints.ToArray();
			SummaryHashtable hashtable = Chart.LayoutRepository.GetHashedObject(LayoutRepository.CreateKey(Series)) as SummaryHashtable;
			// With no summary hashtable for this series, the actual points are used unchanged.
			if (hashtable == null)
				return points;
			double[] arguments = hashtable.GetEntireArguments();
			// Equal counts are taken to mean the series already covers every argument, so no
			// filling is done.
			if (points.Length == arguments.Length)
				return points;
			SeriesPoint[] result = new SeriesPoint[arguments.Length];
			SetExistingSeriesPoints(points, result, arguments);
			FillBoundEmptyPoints(result, arguments);
			FillInteriorPoints(result, arguments);
			return result;
		}
		protected internal override SeriesPoint[] GetDisplayPoints() {
			return displayPoints;
		}
		protected internal override SeriesLabelViewData CreateSeriesLabelViewData() {
			return new StackedAreasSeriesLabelViewData();
		}
		protected internal override GraphicsCommand CreateGraphicsCommand(SeriesPointViewData data) {
			return null;
		}
		protected internal override GraphicsCommand CreateShadowGraphicsCommand(SeriesPointViewData data) {
			return null;
		}
		/// <summary>
		/// Returns null unless pointDrawOptions is AreaDrawOptions. Otherwise the area polygon is
		/// built for the marker bounds and drawn inside an antialiasing command.
		/// </summary>
		protected internal override GraphicsCommand CreateGraphicsCommandForLegendMarker(Rectangle bounds, DrawOptions pointDrawOptions, DrawOptions drawOptions) {
			AreaDrawOptions areaDrawOptions = pointDrawOptions as AreaDrawOptions;
			if (areaDrawOptions == null)
				return null;
			VariousPolygon polygon = CreateAreaMarkerPolygon(bounds);
			GraphicsCommand antialiasingCommand = new PolygonAntialiasingGraphicsCommand();
			antialiasingCommand.AddChildCommand(CreateAreaGraphicsCommand(polygon, drawOptions, false));
			return antialiasingCommand;
		}
		/// <summary>
		/// The type check here is on drawOptions, not pointDrawOptions. The shadow is built from
		/// the same marker polygon.
		/// </summary>
		protected internal override GraphicsCommand CreateShadowGraphicsCommandForLegendMarker(Rectangle bounds, DrawOptions pointDrawOptions, DrawOptions drawOptions) {
			AreaDrawOptions areaDrawOptions = drawOptions as AreaDrawOptions;
			if (areaDrawOptions == null)
				return null;
			VariousPolygon polygon = CreateAreaMarkerPolygon(bounds);
			return Shadow.CreateGraphicsCommand(polygon, 1);
		}
		/// <summary>
		/// Scans from the end for the last series whose view is a StackedAreaSeriesView. The result
		/// is true only if that entry is the same object as data; an empty array or one without
		/// such a view gives false.
		/// </summary>
		internal bool IsLastAreaSeries(SeriesViewData data, SeriesViewData[] series) {
			int lastIndex = -1;
			for (int i = series.Length - 1; i >= 0; i--)
				if (series[i].View is StackedAreaSeriesView) {
					lastIndex = i;
					break;
				}
			return lastIndex >= 0 && object.ReferenceEquals(series[lastIndex], data);
		}
		/// <summary>
		/// Matching uses exact double equality on the numeric argument. Each matched source entry
		/// is set to null, so duplicate arguments fill successive slots with distinct points.
		/// Points whose argument is not in the list are left out of the result.
		/// </summary>
		void SetExistingSeriesPoints(SeriesPoint[] sourcePoints, SeriesPoint[] resultingPoints, double[] arguments) {
			for (int resultIndex = 0; resultIndex < arguments.Length; resultIndex++) {
				double argument = arguments[resultIndex];
				for (int sourceIndex = 0; sourceIndex < sourcePoints.Length; sourceIndex++) {
					SeriesPoint point = sourcePoints[sourceIndex];
					if (point != null) {
						double pointArgument = Series.PointScale.GetPointArgument(point);
						if (pointArgument == argument) {
							resultingPoints[resultIndex] = point;
							sourcePoints[sourceIndex] = null;
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Leading and trailing gaps become zero-valued points, built from the argument converted
		/// back through AxisX.GetNativeArgument. Each scan stops at the first real point it meets.
		/// </summary>
		void FillBoundEmptyPoints(SeriesPoint[] points, double[] arguments) {
			int indexLeft, indexRight;
			for (indexLeft = 0; indexLeft < points.Length; indexLeft++) {
				if (points[indexLeft] != null) break;
				points[indexLeft] = new SeriesPoint(AxisX.GetNativeArgument(arguments[indexLeft]), new object[] { 0.0 }); 
			}
			// The scan stops above index 0. If every slot was empty, the left scan has already
			// filled the whole array.
			for (indexRight = points.Length - 1; indexRight > 0; indexRight--) {
				if (points[indexRight] != null) break;
				points[indexRight] = new SeriesPoint(AxisX.GetNativeArgument(arguments[indexRight]), new object[] { 0.0 }); 
			}
		}
		/// <summary>
		/// By the time a gap is reached, the slot at index-1 is filled, either by a real point, a
		/// boundary point or an earlier interpolation. Index 0 is never empty here, because
		/// FillBoundEmptyPoints has run.
		/// </summary>
		void FillInteriorPoints(SeriesPoint[] points, double[] arguments) {
			for (int index = 0; index < points.Length; index++) {
				if (points[index] == null) {
					double leftArgument = arguments[index - 1];
					double leftValue = points[index - 1].Values[0];
					for (int rightIndex = index + 1; rightIndex < points.Length; rightIndex++) {
						if (points[rightIndex] != null) {
							double argument = arguments[index];
							double rightArgument = arguments[rightIndex];
							double rightValue = points[rightIndex].Values[0];
							// Linear interpolation between the left neighbour and the next real
							// point on the right, in proportion to the argument distance.
							double value = leftValue + (rightValue - leftValue) * (argument - leftArgument) / (rightArgument - leftArgument);
							points[index] = new SeriesPoint(AxisX.GetNativeArgument(argument), new object[] { value }); 
							break;
						}
					}
				}
			}
		}
	}
}
