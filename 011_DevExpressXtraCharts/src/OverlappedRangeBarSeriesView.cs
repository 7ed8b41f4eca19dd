/*
 * Defines the overlapped range bar series view. All drawing behavior comes from
 * RangeBarSeriesView; this class supplies only its localized display name, its two embedded images
 * and its own clone instance. The nested converter lets the designer serialize a view as a call to
 * the parameterless constructor.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.ComponentModel;
using DevExpress.XtraCharts.Localization;
using System.ComponentModel.Design.Serialization;
using DevExpress.XtraCharts.Native;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraCharts {
	[TypeConverter(typeof(OverlappedRangeBarSeriesView.TypeConverter))]
	[DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	public class OverlappedRangeBarSeriesView : RangeBarSeriesView {
		#region Properties
		protected internal override string StringId {
			get { return ChartLocalizer.GetString(ChartStringId.SvnOverlappedRangeBar); }
		}
		protected internal override Image Image {
			// Each get builds a new Bitmap from an embedded resource stream, so every caller
			// receives a separate image.
			get { return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.overlappedrangebars.bmp")); }
		}
		protected internal override Image SmallImage {
			get { return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.overlappedrangebars_s.bmp")); }
		}

		#endregion

		public OverlappedRangeBarSeriesView() {
		}

		/// <summary>
		/// Cloning creates this type, so a copy stays an overlapped view rather than a plain range
		/// bar view.
		/// </summary>
		protected override ChartElement CreateObjectForClone() {
			return new OverlappedRangeBarSeriesView();
		}
		
		internal class TypeConverter : ExpandableObjectConverter {
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
				if (destinationType == typeof(InstanceDescriptor)) {
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
				if (destinationType == typeof(InstanceDescriptor)) {
					// The empty type array selects the parameterless constructor. Null arguments
					// and isComplete false tell the serializer that property assignments must
					// follow the constructor call.
					ConstructorInfo constructor = typeof(OverlappedRangeBarSeriesView).GetConstructor(new Type[] {});
					return new InstanceDescriptor(constructor, null, false);
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
	}
}
