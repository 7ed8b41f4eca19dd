/*
 * Defines the plain area series view. It supplies the view's toolbox images, its localized name,
 * and a fresh instance for the cloning machinery. Its nested type converter lets design-time code
 * serialization recreate the view through its parameterless constructor.
 */
namespace DevExpress.XtraCharts {
	using System;
	using System.Drawing;
	using System.Reflection;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;

	using DevExpress.Utils;
	using DevExpress.Data.Browsing;
	using DevExpress.XtraCharts.Native;
	using DevExpress.XtraCharts.Design;
	using DevExpress.XtraCharts.Localization;

	[
	TypeConverter(typeof(AreaSeriesView.TypeConverter)),
	DesignerSerializer(typeof(ChartItemSerializer), typeof(CodeDomSerializer))
	]
	public class AreaSeriesView : AreaSeriesViewBase {
		/// <summary>
		/// Describes the view for code generation as a call to the public parameterless
		/// constructor.
		/// </summary>
		internal class TypeConverter : ExpandableObjectConverter {
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
				if(destinationType == typeof(InstanceDescriptor)) {
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
				object value, Type destinationType) {
				if(destinationType == typeof(InstanceDescriptor)) {
					ConstructorInfo ctor = typeof(AreaSeriesView).GetConstructor(new Type[] { });
					// The null argument list matches the empty constructor signature. Passing
					// false marks the description as incomplete, so the serializer also has to
					// write the view's property values.
					return new InstanceDescriptor(ctor, null, false);
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
		protected internal override Image Image {
			// Each read builds a new Bitmap from the embedded resource stream, so every caller
			// receives its own image object.
			get { return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.areas.bmp")); }
		}
		protected internal override Image SmallImage {
			get { return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.areas_s.bmp")); }
		}
		/// <summary>
		/// The display name comes from the localizer, so it follows the current localization rather
		/// than a fixed string.
		/// </summary>
		protected internal override string StringId { get { return ChartLocalizer.GetString(ChartStringId.SvnArea); } }
		protected override ChartElement CreateObjectForClone() {
			// The base cloning logic fills in this empty instance, so the copy keeps the exact
			// AreaSeriesView type.
			return new AreaSeriesView();
		}
		public AreaSeriesView() : base() {
		}
	}
}
