/*
 * Declares native contracts for XY projection and legend items. A mapping turns an argument and
 * value into a DiagramPoint and exposes a projector that maps one DiagramPoint to another. A
 * legend item supplies text and a drawing command for given bounds.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Compression;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;
namespace DevExpress.XtraCharts {
}
namespace DevExpress.XtraCharts.Native {
	public interface IXYDiagramProjector {
		DiagramPoint Project(DiagramPoint diagramPoint);
	}
	public interface IXYDiagramMapping {
		IXYDiagramProjector Projector { get; }
		DiagramPoint GetDiagramPoint(double argument, double value);
	}
	public interface ILegendItem {
		string Text { get; }
		GraphicsCommand CreateGraphicsCommand(Rectangle bounds);
	}
}
