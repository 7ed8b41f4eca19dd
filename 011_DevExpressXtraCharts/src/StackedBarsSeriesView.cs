/*
 * Defines stacked and full-stacked bar series views, together with their labels and point options.
 * Each view owns a StackedAlgorithm made by the overridable CreateStackedAlgorithm, and every
 * point value is read from it by the point's argument: the min/max values, the actual and zero
 * values, and whether a bar gets a layout. PrepareCalculateInteraction works across the whole
 * series array, and the full-stacked view adds a CalcAccumulator pass whose results feed the
 * percent values that FullStackedBarPointOptions can show. Each nested TypeConverter lets designer
 * code serialization rebuild its type through the parameterless constructor.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Reflection;

namespace DevExpress.XtraCharts
{
    /// <summary>
    /// The stacked bar view and its full-stacked subclass differ only in the algorithm, label,
    /// point options, images and string id they supply through overrides.
    /// </summary>
    [
    DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer"),
    TypeConverter(typeof(StackedBarSeriesView.TypeConverter))
    ]
    public class StackedBarSeriesView : BarSeriesView
    {
        /// <summary>
        /// Claims InstanceDescriptor as a target so that CodeDom serialization can emit a
        /// constructor call; other targets fall through to ExpandableObjectConverter.
        /// </summary>
        internal class TypeConverter : ExpandableObjectConverter
        {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                    return true;
                return base.CanConvertTo(context, destinationType);
            }

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                {
                    // An empty Type array selects the public parameterless constructor; isComplete
                    // false tells the serializer that the remaining properties must still be
                    // written separately.
                    ConstructorInfo ci = typeof(StackedBarSeriesView).GetConstructor(new Type[] { });
                    return new InstanceDescriptor(ci, null, false);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        /// <summary>
        /// Set once in the constructor through the virtual factory, so a subclass's override
        /// decides its concrete type for the life of the view.
        /// </summary>
        private StackedAlgorithm stackedAlgorithm;

        /// <summary>
        /// A NaN from the algorithm is reported as null, so callers get no value instead of a NaN
        /// number; MaxValue below follows the same rule.
        /// </summary>
        protected internal override object MinValue { get { return (!double.IsNaN(stackedAlgorithm.MinValue)) ? (object)stackedAlgorithm.MinValue : null; } }

        protected internal override object MaxValue { get { return (!double.IsNaN(stackedAlgorithm.MaxValue)) ? (object)stackedAlgorithm.MaxValue : null; } }

        protected internal override string StringId { get { return ChartLocalizer.GetString(ChartStringId.SvnStackedBar); } }

        /// <summary>
        /// Each read builds a new Bitmap from the embedded resource stream, so every caller
        /// receives its own image instance.
        /// </summary>
        protected internal override Image Image { get { return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.stackedbars.bmp")); } }

        protected internal override Image SmallImage { get { return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.stackedbars_s.bmp")); } }

        protected internal override bool DateTimeValuesSupported { get { return false; } }

        /// <summary>
        /// Hides the base Label with a cast; the cast throws if the base label is of any other
        /// type.
        /// </summary>
        protected internal StackedBarSeriesLabel Label { get { return (StackedBarSeriesLabel)base.Label; } }

        protected StackedAlgorithm StackedAlgorithm { get { return stackedAlgorithm; } }

        public StackedBarSeriesView()
        {
            // Because the factory call is virtual, the FullStackedBarSeriesView override already
            // runs here, before the subclass constructor body.
            stackedAlgorithm = CreateStackedAlgorithm();
            stackedAlgorithm.ResetMinMaxValues();
        }

        protected internal override bool ShouldSerialize()
        {
            return true;
        }

        /// <summary>
        /// The algorithm is indexed by argument, so points of this series that share an argument
        /// read the same entry; GetZeroValue reads ZeroValue from that same entry.
        /// </summary>
        protected internal override double GetActualValue(SeriesPoint seriesPoint)
        {
            return stackedAlgorithm[Series.PointScale.GetPointArgument(seriesPoint)].Value;
        }

        protected internal override double GetZeroValue(SeriesPoint seriesPoint)
        {
            return stackedAlgorithm[Series.PointScale.GetPointArgument(seriesPoint)].ZeroValue;
        }

        protected internal override SeriesLabelViewData CreateSeriesLabelViewData()
        {
            return new StackedBarsSeiesLabelViewData();
        }

        protected internal override void CalcMinMaxValues()
        {
            stackedAlgorithm.CalcMinMaxValues();
        }

        protected virtual StackedAlgorithm CreateStackedAlgorithm()
        {
            return new StackedAlgorithm(true);
        }

        /// <summary>
        /// Clears summary data for every series in the array, not only for this view's own series.
        /// </summary>
        protected internal override void PrepareCalculateInteraction(Series[] series)
        {
            StackedAlgorithm.ClearSummaryHash(series);
        }

        protected internal override void CalculateInteraction()
        {
            // Runs the per-series step for this view's Series only, using the algorithm's state.
            stackedAlgorithm.CalculateInteractionForIndividualSeries(Series);
        }

        protected override ChartElement CreateObjectForClone()
        {
            return new StackedBarSeriesView();
        }

        protected internal override SimpleSeriesLabel CreateSeriesLabel()
        {
            return new StackedBarSeriesLabel();
        }

        protected internal override SeriesPointLayout CalculateSeriesPointLayout(XYDiagramMapping diagramMapping, SeriesPointViewData viewData)
        {
            SeriesPoint seriesPoint = viewData.SeriesPoint;
            // Uses an exact comparison, unlike the tolerance compare in the area label, so only
            // bit-equal values skip the bar.
            if (GetActualValue(seriesPoint) != GetZeroValue(seriesPoint))
                return base.CalculateSeriesPointLayout(diagramMapping, viewData);

            // A point whose actual value equals its zero value (3 and 3, for example) gets empty
            // front and back rectangles with the flag false, so no bar is drawn for it.
            return new BarSeriesPointLayout(ZPlaneRectangle.Empty, ZPlaneRectangle.Empty, false);
        }
    }

    /// <summary>
    /// Shares the stacked view's logic but swaps in a FullStackedAlgorithm, from which it can
    /// derive per-point percent values.
    /// </summary>
    [
    DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer"),
    TypeConverter(typeof(FullStackedBarSeriesView.TypeConverter))
    ]
    public class FullStackedBarSeriesView: StackedBarSeriesView
    {
        internal class TypeConverter : ExpandableObjectConverter
        {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                    return true;
                return base.CanConvertTo(context, destinationType);
            }

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                {
                    ConstructorInfo ci = typeof(FullStackedBarSeriesView).GetConstructor(new Type[] { });
                    return new InstanceDescriptor(ci, null, false);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        /// <summary>
        /// Narrows Label to the full-stacked label type; this matches what CreateSeriesLabel below
        /// returns.
        /// </summary>
        protected internal FullStackedBarSeriesLabel Label { get { return (FullStackedBarSeriesLabel)base.Label; } }

        protected internal override string StringId { get { return ChartLocalizer.GetString(ChartStringId.SvnFullStackedBar); } }

        protected internal override Image Image { get { return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.fullstackedbars.bmp")); } }
        protected internal override Image SmallImage { get { return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.fullstackedbars_s.bmp")); } }

        public FullStackedBarSeriesView()
        {
        }
        protected internal override SimpleSeriesLabel CreateSeriesLabel()
        {
            return new FullStackedBarSeriesLabel();
        }

        protected internal override PointOptions CreatePointOptions()
        {
            return new FullStackedBarPointOptions();
        }

        protected internal override void PrepareCalculateInteraction(Series[] series)
        {
            // The base call clears the summary hash first, and the accumulator is then computed
            // over all the series.
            base.PrepareCalculateInteraction(series);
            ((FullStackedAlgorithm)StackedAlgorithm).CalcAccumulator(series);
        }

        protected override ChartElement CreateObjectForClone()
        {
            return new FullStackedBarSeriesView();
        }

        protected override StackedAlgorithm CreateStackedAlgorithm()
        {
            return new FullStackedAlgorithm();
        }

        internal double GetPercentValue(SeriesPoint point)
        {
            // Passes this view's Series to the algorithm; a NaN result is treated by
            // FullStackedBarPointOptions as having no percent available.
            return ((FullStackedAlgorithm)StackedAlgorithm).GetPercentValue(Series, point);
        }
    }

    /// <summary>
    /// The label types add only cloning and designer conversion on top of SimpleSeriesLabel.
    /// </summary>
    [
    TypeConverter(typeof(StackedBarSeriesLabel.TypeConverter)),
    DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")
    ]
    public class StackedBarSeriesLabel : SimpleSeriesLabel
    {
        public StackedBarSeriesLabel() 
        { 
        }
        protected override ChartElement CreateObjectForClone()
        {
            return new StackedBarSeriesLabel();
        }
        internal class TypeConverter : ExpandableObjectConverter
        {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // String is claimed as a target as well; that conversion is handled by the base
                // ConvertTo, since only InstanceDescriptor is handled here.
                return destinationType == typeof(InstanceDescriptor) ||
                       destinationType == typeof(string) ||
                       base.CanConvertTo(context, destinationType);
            }

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                {
                    ConstructorInfo ci = typeof(StackedBarSeriesLabel).GetConstructor(new Type[] { });
                    return new InstanceDescriptor(ci, null, false);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }

    [
    DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer"),
    TypeConverter(typeof(FullStackedBarSeriesLabel.TypeConverter))
    ]
    public class FullStackedBarSeriesLabel : StackedBarSeriesLabel
    {
        public FullStackedBarSeriesLabel()
        {            
        }
        internal class TypeConverter : ExpandableObjectConverter
        {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                return destinationType == typeof(InstanceDescriptor) ||
                       destinationType == typeof(string) ||
                       base.CanConvertTo(context, destinationType);
            }

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                {
                    ConstructorInfo ci = typeof(FullStackedBarSeriesLabel).GetConstructor(new Type[] { });
                    return new InstanceDescriptor(ci, null, false);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }


    #region PointOptions

    [
    DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer"),
    TypeConverter(typeof(FullStackedBarPointOptions.TypeConverter))
    ]
    public class FullStackedBarPointOptions : FullStackedPointOptions
    {
        /// <summary>
        /// Builds on PointOptionsTypeConverter and adds only InstanceDescriptor, for the
        /// parameterless constructor.
        /// </summary>
        internal class TypeConverter : DevExpress.XtraCharts.Design.PointOptionsTypeConverter
        {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
            }

            public override object ConvertTo(ITypeDescriptorContext context,
                System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                {
                    ConstructorInfo ci = typeof(FullStackedBarPointOptions).GetConstructor(new Type[] { });
                    return new InstanceDescriptor(ci, null, false);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        protected FullStackedBarSeriesView View
        {
            get
            {
                // The as-cast yields null when the owning series' view is not a
                // FullStackedBarSeriesView.
                FullStackedBarSeriesView seriesView = this.SeriesBase.View as FullStackedBarSeriesView;
                
                return seriesView;
            }
        }

        protected override object[] GetPointValues(SeriesPoint point)
        {
            // When ValueAsPercent is set, the point shows a single percent value in place of its
            // raw values.
            if (this.PercentOptions.ValueAsPercent)
            {
                double percentValue = View.GetPercentValue(point);
                // A NaN percent falls through to the base values, so the raw values are shown.
                if (!double.IsNaN(percentValue))
                    return new object[] { percentValue };
            }
            return base.GetPointValues(point);

        }

        /// <summary>
        /// Cloning starts from a default instance of the same type, which keeps the full-stacked
        /// behaviour on the copy.
        /// </summary>
        protected override ChartElement CreateObjectForClone()
        {
            return new FullStackedBarPointOptions();
        }

    }
    #endregion
}
