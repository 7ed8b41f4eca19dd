using System.ComponentModel;
namespace DevExpress.XtraCharts {
	/// <summary>
	/// A base class which stores settings that specify how series point caption appears in the full stacked series view.
	/// </summary>
	public abstract class FullStackedPointOptions : PointOptions {
		PercentOptions percentOptions;
		/// <summary>
		/// Gets the settings that relate to presenting point values as percents.
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(ExpandableObjectConverter))
		]
		[Description("Gets the settings that relate to presenting point values as percents.")]
		public PercentOptions PercentOptions { get { return percentOptions; } }
		/// <summary>
		/// Percent settings that differ from their defaults are enough to make these options
		/// serialize.
		/// </summary>
		protected internal override bool ShouldSerialize() {
			return base.ShouldSerialize() || percentOptions.ShouldSerialize();
		}
		public FullStackedPointOptions() {
			this.percentOptions = new PercentOptions(this);
		}
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			FullStackedPointOptions pointOptions = obj as FullStackedPointOptions;
			if (pointOptions == null)
				return;
			// Percent settings are copied only when the source is also a FullStackedPointOptions.
			percentOptions.Assign(pointOptions.percentOptions);
		}
		public override bool Equals(object obj) {
			FullStackedPointOptions other = obj as FullStackedPointOptions;
			return other != null && base.Equals(obj) && percentOptions.Equals(other.percentOptions);
		}
		public override int GetHashCode() {
			// Uses only the base hash. This stays consistent with Equals, because equal options
			// are also equal in the base.
			return base.GetHashCode();
		}
	}
}
