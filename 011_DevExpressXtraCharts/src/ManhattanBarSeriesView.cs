/*
 * Defines the Manhattan bar series view, a variant of the 3D bar view that supplies its own
 * localized name, images and clone instance. The nested type converter lets design-time code
 * serialization recreate the view through its public parameterless constructor, so generated code
 * emits a plain constructor call. Cloning goes through CreateObjectForClone, which keeps the copy
 * as this exact type rather than the base view type.
 */
namespace DevExpress.XtraCharts {
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Drawing.Design;
	using System.Text;
	using System.Globalization;
	using DevExpress.XtraCharts.Native;
	using DevExpress.XtraCharts.Printing;
	using DevExpress.XtraCharts.Designer.Native;
	using DevExpress.XtraCharts.Design;
	using DevExpress.XtraPrinting;
	using DevExpress.Compatibility.System.Drawing;
	using DevExpress.XtraCharts.Localization;
	
	[TypeConverter(typeof(ManhattanBarSeriesView.TypeConverter))]
	[DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	public class ManhattanBarSeriesView: Bar3DSeriesView {
		protected internal override string StringId { get { return ChartLocalizer.GetString(ChartStringId.SvnManhattanBar); } }
		/// <summary>
		/// Each read builds a new Bitmap from the embedded resource stream, so every caller
		/// receives a separate image object.
		/// </summary>
		protected internal override Image Image { get { return new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.manhattanbars.bmp")); } }
		protected internal override Image SmallImage { get { return new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.manhattanbars_s.bmp")); } }

		#region TypeConverter
		internal class TypeConverter: Bar3DSeriesViewTypeConverter {	
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
				// Reporting InstanceDescriptor support is what makes a code serializer call
				// ConvertTo for constructor information.
				if (destinationType == typeof(InstanceDescriptor))
					return true;
				return base.CanConvertTo(context, destinationType);
			}
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
				if(destinationType == typeof(InstanceDescriptor)) {
					Type type = typeof(ManhattanBarSeriesView);
					// An empty Type array selects the public parameterless constructor; the
					// descriptor passes no arguments, and false for isComplete tells the
					// serializer to also write the view's properties after construction.
					System.Reflection.ConstructorInfo cons = type.GetConstructor(new Type[] {});
					return new InstanceDescriptor(cons, null, false);
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
		#endregion

		/// <summary>
		/// Returning a new instance of this class keeps clones typed as Manhattan bar views instead
		/// of the base 3D bar view.
		/// </summary>
		protected override ChartElement CreateObjectForClone() {
			return new ManhattanBarSeriesView();
		}

	}
}
