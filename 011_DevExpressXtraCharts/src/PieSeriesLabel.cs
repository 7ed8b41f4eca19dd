/*
 * Holds the pie label settings for position and column indent, which default to Outside and 0.
 * Each setter raises Changing and Changed only when the value actually differs. The
 * ShouldSerialize methods compare the fields against those defaults so that only non-default
 * values are persisted. Assign copies both fields from another pie label.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Design;
using System.ComponentModel.Design.Serialization;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
	[TypeConverter(typeof(DevExpress.XtraCharts.Design.PieSeriesLabelTypeConverter))]
	[DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	public class PieSeriesLabel : ConnectorSeriesLabel {
		private PieSeriesLabelPosition position = PieSeriesLabelPosition.Outside;
		private int columnIndent = 0;
		
		[
		RefreshProperties(RefreshProperties.All),
		Category("Behavior"),
		Description("Gets or sets the position of labels relative to each other and the pie diagram.")
		]
		public PieSeriesLabelPosition Position {
			get { return position; }
			set {
				if(value != position) {
					Changing();
					position = value;
					Changed();
				}
			}
		}
		[
		RefreshProperties(RefreshProperties.All),
		Category("Behavior"),
		Description("Gets or sets by how much a column of labels is indented from the pie chart.")
		]
		public int ColumnIndent {
			get { return columnIndent; }
			set {
				if(value != columnIndent) {
					// The range check runs only after the equality check. A negative value throws
					// before Changing is raised, so the stored indent stays unchanged.
					if(value < 0)
						throw new ArgumentException(ChartLocalizer.GetString(ChartStringId.MsgIncorrectPieSeriesLabelColumnIndent));
					Changing();
					columnIndent = value;
					Changed();
				}
			}
		}
		/// <summary>
		/// The as cast yields null when the series uses a view other than a pie view.
		/// </summary>
		PieSeriesView View { get { return Series.View as PieSeriesView; } }

		public PieSeriesLabel() : base() {
		}
		bool ShouldSerializePosition() {
			return position != DevExpress.XtraCharts.PieSeriesLabelPosition.Outside;
		}
		bool ShouldSerializeColumnIndent() {
			return columnIndent != 0;
		}
		/// <summary>
		/// A label is persisted if the base reports changes or either field differs from its
		/// default; for example, ColumnIndent 5 on its own makes this true.
		/// </summary>
		internal protected override bool ShouldSerialize() {
			return base.ShouldSerialize() || ShouldSerializePosition() || ShouldSerializeColumnIndent();
		}					
		protected override ChartElement CreateObjectForClone() {
			return new PieSeriesLabel();
		}
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			// Base state is copied from any element, but the pie fields are copied only when the
			// source is a PieSeriesLabel. They are written directly, without raising Changing or
			// Changed.
			PieSeriesLabel label = obj as PieSeriesLabel;
			if(label == null)
				return;
			position = label.position;
			columnIndent = label.columnIndent;
		}
	}
}
