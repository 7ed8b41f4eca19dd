/*
 * Supplies the background image polygon of a 3D XY diagram to the polygon painting pipeline. It
 * draws that polygon as a black solid fill wrapped in color-mask and depth-mask commands.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Native {
	public class BackgroundImageViewData : IPolygonPainter {
		Polygon polygon;
		RectangleFillStyle3D fillStyle;

		public BackgroundImageViewData(BackgroundImage backImage, XYDiagram3DViewData diagramViewData) {
			fillStyle = new RectangleFillStyle3D(null);
			fillStyle.FillMode = FillMode3D.Solid;
			// Without an image the polygon stays null, so Contains reports false. With an image,
			// the inner back plane is used when a back plane exists, and otherwise the fore plane.
			if (backImage.Image != null) {
				if (diagramViewData.Back != null)  
					this.polygon = diagramViewData.Inner.Back;
				else
					this.polygon = diagramViewData.Inner.Fore;
			}
		}
		#region IPolygonPainter
		bool IPolygonPainter.Contains(Polygon polygon) {
			return this.polygon != null && this.polygon.Equals(polygon);
		}
		GraphicsCommand IPolygonPainter.CreateGraphicsCommand(Polygon polygon) {
			PlaneRectangle rect = polygon as PlaneRectangle;
			// Polygons that are not PlaneRectangle produce no command.
			if (rect == null)
				return null;
			MaskColorBufferGraphicsCommand maskColorCommand = new MaskColorBufferGraphicsCommand();
			MaskDepthBufferGraphicsCommand depthCommand = new MaskDepthBufferGraphicsCommand();
			maskColorCommand.AddChildCommand(depthCommand);
			depthCommand.AddChildCommand(fillStyle.CreateGraphicsCommand(rect, Color.Black, Color.Black));
			return maskColorCommand;
		}
		Polygon[] IPolygonPainter.GetPolygons(int weight) {
			// Weight is set on the stored polygon itself, not on a copy.
			polygon.Weight = weight;
			return new Polygon[] { polygon };
		}
		#endregion
	}
}
