/*
 * Builds screen-space view data for the labels of a 3D axis. Calculate takes the near text
 * position from the axis, then lays out the primary text items and afterwards the staggered ones.
 * Each label point is found in diagram coordinates, projected to the screen through the mapping's
 * projector, and then measured by the axis label. The results build up in an internal list that
 * Items copies out.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;

namespace DevExpress.XtraCharts.Native {
	public class Axis3DLabelViewData {
		Axis3DViewDataContainer container;
		ArrayList items = new ArrayList();
		AxisTextData TextData { get { return container.TextData; } }
		Axis3D Axis { get { return container.Axis; } }
		AxisLabel3D Label { get { return Axis.Label; } }
		public AxisLabelItemViewData[] Items {
			// Each read creates a new typed array, so callers cannot change the stored list
			// through it.
			get { return (AxisLabelItemViewData[])items.ToArray(typeof(AxisLabelItemViewData)); }
		}
		public Axis3DLabelViewData(Axis3DViewDataContainer container) {
			this.container = container;
		}
		int CalculatePrimaryExtent(INativeGraphics gr) {
			return Label.CalculatePrimaryExtent(gr, TextData.PrimaryItems, TextData.StaggeredItems);
		}
		void CalculateItemsViewData(INativeGraphics gr, IXYDiagramMapping diagramMapping, NearTextPosition position, AxisTextItem[] textItems, int extent) {
			// The extent is negated before it is passed as the label distance. For example, a
			// primary extent of 14 places staggered labels at distance -14, while primary labels
			// stay at 0.
			int distance = -extent;
			foreach (AxisTextItem item in textItems) {
				// The point is found in diagram space first and only then projected, so label
				// measurement works on screen coordinates.
				DiagramPoint diagramPoint = Axis.GetLabelPoint(diagramMapping, item.Value, distance);
				DiagramPoint screenPoint = diagramMapping.Projector.Project(diagramPoint);
				AxisLabelItemViewData labelViewData = Label.CalculateLabelItemViewData(gr, item, screenPoint, position);
				// Results are only appended here, so each Calculate call adds to what earlier
				// calls stored.
				items.Add(labelViewData);
			}
		}
		void CalculatePrimaryItemsViewData(INativeGraphics gr, IXYDiagramMapping diagramMapping, NearTextPosition position) {
			CalculateItemsViewData(gr, diagramMapping, position, TextData.PrimaryItems, 0);
		}
		void CalculateStaggeredItemsViewData(INativeGraphics gr, IXYDiagramMapping diagramMapping, NearTextPosition position) {
			// The staggered row is offset by the measured size of the primary row so the two rows
			// of text do not overlap.
			int primaryExtent = CalculatePrimaryExtent(gr);
			CalculateItemsViewData(gr, diagramMapping, position, TextData.StaggeredItems, primaryExtent);
		}
		/// <summary>
		/// Primary items are calculated first, so Items lists every primary label ahead of any
		/// staggered one.
		/// </summary>
		void CalculateItemsViewData(INativeGraphics gr, IXYDiagramMapping diagramMapping, NearTextPosition position) {
			CalculatePrimaryItemsViewData(gr, diagramMapping, position);
			CalculateStaggeredItemsViewData(gr, diagramMapping, position);
		}
		public void Calculate(INativeGraphics gr, IXYDiagramMapping diagramMapping) {
			CalculatePrimaryExtent(gr);
			CalculateItemsViewData(gr, diagramMapping, Axis.GetNearTextPosition(diagramMapping));
		}
	}
}
