/*
 * Provides a Gantt series view for the overlapped layout and the draw options that Gantt views
 * pass along with their task link settings. The view supplies a localized name and two bitmaps
 * read from embedded resources. Its nested converter lets the designer write it into code as a
 * call to the public parameterless constructor. GanttDrawOptions is built from a GanttSeriesView,
 * or, when cloned, from a blank instance that DeepClone fills.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraCharts.Designer.Native;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Design;
using System.Security.Permissions;

namespace DevExpress.XtraCharts {	
    #region OverlappedGanttSeriesView
    [TypeConverter(typeof(OverlappedGanttSeriesView.TypeConverter))]
    [DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
    public class OverlappedGanttSeriesView : GanttSeriesView {
        /// <summary>
        /// Passing false as the last InstanceDescriptor argument marks the constructor call as
        /// incomplete, so the code serializer still writes the view's remaining properties after
        /// creating it.
        /// </summary>
        internal class TypeConverter : ExpandableObjectConverter {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
                if (destinationType == typeof(InstanceDescriptor))
                    return true;
                return base.CanConvertTo(context, destinationType);
            }
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
                if (destinationType == typeof(InstanceDescriptor))
                    return new InstanceDescriptor(typeof(OverlappedGanttSeriesView).GetConstructor(new Type[0]), null, false);
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
        
        protected internal override string StringId { get { return ChartLocalizer.GetString(ChartStringId.SvnOverlappedGantt); } }
        protected internal override Image Image {
            get {
                // A new Bitmap is built from the resource stream on each access, so two reads
                // return two separate images.
                return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.overlappedgantts.bmp"));
            }
        }
        protected internal override Image SmallImage {
            get {
                return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.overlappedgantts_s.bmp"));
            }
        }

        public OverlappedGanttSeriesView() {}
        /// <summary>
        /// Returning this concrete type keeps clones of an overlapped view from becoming another
        /// Gantt view type.
        /// </summary>
        protected override ChartElement CreateObjectForClone() {
            return new OverlappedGanttSeriesView();
        }
    }
    #endregion
    public class GanttDrawOptions : RangeBarDrawOptions {
        TaskLinkOptions linkOptions;
        public TaskLinkOptions LinkOptions { get { return linkOptions; } }

        internal GanttDrawOptions(GanttSeriesView view) : base(view) {
            // The view's link options are cloned and then assigned into that clone, which the draw
            // options keep in their own field.
            this.linkOptions = (TaskLinkOptions)view.LinkOptions.Clone();
            linkOptions.Assign(view.LinkOptions);
        }
        /// <summary>
        /// Leaves linkOptions null; only CreateInstance uses this constructor, and DeepClone then
        /// sets the field.
        /// </summary>
        protected GanttDrawOptions() { 
        }

        protected override DrawOptions CreateInstance() {
            return new GanttDrawOptions();
        }
        protected override void DeepClone(object obj) {
            base.DeepClone(obj);
            GanttDrawOptions options = obj as GanttDrawOptions;
            // If obj is not GanttDrawOptions, linkOptions keeps its current value, which is null
            // on a CreateInstance result.
            if(options != null)
                this.linkOptions = (TaskLinkOptions)options.linkOptions.Clone();
        }
    }


}
