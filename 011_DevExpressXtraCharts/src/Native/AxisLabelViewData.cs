/*
 * AxisLabelItemViewData is a read-only record of one label's text, screen location and bounds.
 * AxisLabelViewData lays out the labels of a 2D axis. Calculate first measures the primary extent
 * and an overall extent covering the primary and staggered rows, then places each row's labels at
 * signed distances from the axis. UpdateOffset moves a running offset past the labels, and
 * CalculateDiagramBoundsCorrection reports each label's bounds so the diagram rectangle can be
 * adjusted.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Drawing;
using DevExpress.XtraCharts;
using DevExpress.Utils;

namespace DevExpress.XtraCharts.Native {
	public class AxisLabelItemViewData {
		string text;
		DiagramPoint location;
		Rectangle bounds;
		public string Text {
			get { return text; }
		}
		public DiagramPoint Location {
			get { return location; }
		}
		public Rectangle Bounds {
			get { return bounds; }
		}
		public AxisLabelItemViewData(string text, DiagramPoint location, Rectangle bounds) {
			this.text = text;
			this.location = location;
			this.bounds = bounds;
		}
	}

	public class AxisLabelViewData : AxisItemViewData {
		/// <summary>
		/// Returned as BeforeSpacing, so a gap of 3 comes before the labels.
		/// </summary>
		public const int Indent = 3;
		ArrayList items = new ArrayList();
		int primaryExtent;
		int overallExtent;
		Axis Axis { get { return (Axis)Container.Axis; } }
		AxisLabel Label { get { return Axis.ActualLabel; } }
		AxisTextData TextData { get { return Container.TextData; } }
		public AxisLabelItemViewData[] Items {
			get { return (AxisLabelItemViewData[])items.ToArray(typeof(AxisLabelItemViewData)); }
		}
		public override int BeforeSpacing { get { return Indent; } }
		int CalculatePrimaryExtent(INativeGraphics gr) {
			return Label.CalculatePrimaryExtent(gr, TextData.PrimaryItems, TextData.StaggeredItems);
		}
		int CalculateStaggeredExtent(INativeGraphics gr) {
			return Label.CalculateExtentForTextItems(gr, TextData.StaggeredItems);
		}
		/// <summary>
		/// Sets primaryExtent, which the staggered layout needs later, so this must run first. For
		/// example, a primary extent of 12 and a staggered extent of 10 give an overallExtent of
		/// 22.
		/// </summary>
		void CalculateExtent(INativeGraphics gr) {
			primaryExtent = CalculatePrimaryExtent(gr);
			overallExtent = primaryExtent + CalculateStaggeredExtent(gr);
		}
		void CalculateItemsViewData(INativeGraphics gr, IAxisMapping axisMapping, NearTextPosition position, AxisTextItem[] textItems, int extent) {
			// With BaseOffset 5 and a primary extent of 12, primary labels sit at
			// ApplyOffsetSign(5) and staggered labels at ApplyOffsetSign(17); ApplyOffsetSign
			// decides the side of the axis.
			int distance = ApplyOffsetSign(BaseOffset + extent);
			foreach (AxisTextItem item in textItems) {
				DiagramPoint screenPoint = MappingHelper.GetScreenPoint(axisMapping, item.Value, 0, distance);
				// The label measures its text at the mapped screen point and returns its final
				// text, location and bounds.
				AxisLabelItemViewData labelViewData = Label.CalculateLabelItemViewData(gr, item, screenPoint, position);
				items.Add(labelViewData);
			}
		}
		void CalculatePrimaryItemsViewData(INativeGraphics gr, IAxisMapping axisMapping, NearTextPosition position) {
			CalculateItemsViewData(gr, axisMapping, position, TextData.PrimaryItems, 0);
		}
		void CalculateStaggeredItemsViewData(INativeGraphics gr, IAxisMapping axisMapping, NearTextPosition position) {
			CalculateItemsViewData(gr, axisMapping, position, TextData.StaggeredItems, primaryExtent);
		}
		/// <summary>
		/// Primary labels are added before staggered ones, so both Items and the bounds correction
		/// handle them in that order.
		/// </summary>
		void CalculateItemsViewData(INativeGraphics gr, IAxisMapping axisMapping, NearTextPosition position) {
			CalculatePrimaryItemsViewData(gr, axisMapping, position);
			CalculateStaggeredItemsViewData(gr, axisMapping, position);
		}
		protected override void Calculate(INativeGraphics gr, IAxisMapping axisMapping) {
			CalculateExtent(gr);
			CalculateItemsViewData(gr, axisMapping, Axis.GetNearTextPosition());
		}
		/// <summary>
		/// Uses the overallExtent from the last Calculate, which is 0 before any call. For example,
		/// an offset of 8 with an extent of 22 becomes 30.
		/// </summary>
		protected override void UpdateOffset(ref int offset) {
			offset = offset + overallExtent;
		}
		/// <summary>
		/// Every stored label's rectangle is reported, including labels from all earlier Calculate
		/// calls.
		/// </summary>
		public override void CalculateDiagramBoundsCorrection(RectangleCorrection rectCorrection) {
			foreach (AxisLabelItemViewData item in items)
				rectCorrection.Update(item.Bounds);
		}
	}
}
