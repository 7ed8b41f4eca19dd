/*
 * Computes an axis's grid data for the given diagram bounds once, at construction, then derives
 * its text data from that grid and exposes all three read-only.
 */
using System.Drawing;
namespace DevExpress.XtraCharts.Native {
	public class GridAndTextData {
		Axis axis;
		AxisGridData gridData;
		AxisTextData textData;
		public Axis Axis { get { return axis; }}
		public AxisGridData GridData { get { return gridData; } }
		public AxisTextData TextData { get { return textData; } }
		public GridAndTextData(Axis axis, Rectangle diagramBounds) {
			this.axis = axis;
			CalculateGridAndText(diagramBounds);
		}
		void CalculateGridAndText(Rectangle diagramBounds) {
			gridData = axis.CreateGridData(diagramBounds);
			// Text data is built from the finished grid data, so grid creation has to come first.
			textData = axis.CreateTextData(gridData);
		}
	}
}
