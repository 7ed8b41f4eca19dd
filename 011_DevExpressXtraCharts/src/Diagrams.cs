/*
 * Declares native contracts for 3D depth and axis mapping. IAxisMapping turns an axis value plus
 * two integer offsets into a near, far or default DiagramPoint and exposes an XY projector.
 * IAxisValueContainer holds one axis's value as both an object and a double.
 */
using DevExpress.Utils;
using DevExpress.XtraCharts.Extensions;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;
namespace DevExpress.XtraCharts {
}
namespace DevExpress.XtraCharts.Native {
	public interface ISimpleDiagram3DSeriesView {
		int GetDepthPercent();
	}
	public interface IAxisMapping {
		IXYDiagramProjector Projector { get; }
		DiagramPoint GetNearDiagramPoint(double axisValue, int selfOffset, int normalOffset);
		DiagramPoint GetFarDiagramPoint(double axisValue, int selfOffset, int normalOffset);
		DiagramPoint GetDiagramPoint(double axisValue, int selfOffset, int normalOffset);
	}
	public interface IAxisValueContainer {
		AxisBase Axis { get; }
		object GetAxisValue();
		void SetAxisValue(object axisValue);
		double GetValue();
		void SetValue(double value);
	}
}
