/*
 * Stores the settings for marking price reductions in a stock series: which price level is
 * compared, whether the marking is shown and its color. Each setter wraps the assignment in
 * Changing and Changed, so the owner is notified around every change. The ShouldSerialize methods
 * leave out values that match the defaults of Close, visible and red. Equals compares the three
 * settings, and Assign copies them after the base copy.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using DevExpress.XtraCharts.Localization;

namespace DevExpress.XtraCharts {
	[DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	public class ReductionStockOptions : ChartElement {
		private static readonly Color defaultColor = Color.Red;
		private Color color = defaultColor;
		private bool visible = true;
		private StockLevel level = StockLevel.Close;
		[		
		Description("Gets or sets a particular price value (open, close, high or low) which the analysis of the price action is performed by."),
		RefreshProperties(RefreshProperties.All)
		]
		public StockLevel Level {
			get {
				return level;
			}
			set {
				Changing();
				level = value;
				Changed();
			}
		}		
		[
		Description("Gets or sets a value that specifies whether price reductions are indicated within a series."),
		RefreshProperties(RefreshProperties.All)
		]
		public bool Visible {
			get {
				return visible;
			}
			set {
				Changing();
				visible = value;
				Changed();
			}
		}
		[
		Description("Gets or sets the color of the price reduction."),
		RefreshProperties(RefreshProperties.All)
		]
		public Color Color {
			get {
				return color;
			}
			set {
				// Color.Empty is rejected with a localized message before Changing runs, so a
				// failed set sends no notification.
				if (value == Color.Empty)
					throw (new ArgumentException(ChartLocalizer.GetString(ChartStringId.MsgIncorrectReductionColorValue)));
				Changing();
				color = value;
				Changed();
			}
		}
		internal ReductionStockOptions(ChartElement owner) : base(owner) {
		}
		/// <summary>
		/// Color.Equals also compares known-color identity, so a red built from ARGB values differs
		/// from Color.Red and is still serialized.
		/// </summary>
		bool ShouldSerializeColor() { return !color.Equals(defaultColor); }
		bool ShouldSerializeLevel() { return level != StockLevel.Close; }
		bool ShouldSerializeVisible() { return !visible; }
		protected override ChartElement CreateObjectForClone() {
			// The clone starts with no owner.
			return new ReductionStockOptions(null);
		}
		public override string ToString() {
			return "(ReductionOptions)";
		}
		/// <summary>
		/// The hash comes from the base class and not from the three fields that Equals compares.
		/// </summary>
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public override bool Equals(object obj) {
			ReductionStockOptions options = obj as ReductionStockOptions;
			// Requiring the exact same type means a derived instance never equals a base instance,
			// even when their values match.
			return options != null && options.GetType().Equals(GetType()) &&
				options.color == color &&
				options.level == level &&
				options.visible == visible;
		}
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			ReductionStockOptions options = obj as ReductionStockOptions;
			// A source of any other type gets only the base assignment.
			if (options == null)
				return;
			// The fields are set directly, so no Changing or Changed calls happen during Assign.
			color = options.color;
			visible = options.visible;
			level = options.level;
		}
	}
}
