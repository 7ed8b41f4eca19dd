/*
 * Maps diagram coordinates onto the mapping bounds by flipping the y axis and placing the origin
 * at the bottom-left corner.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraCharts.Native
{
	public class XYDiagramProjector : IXYDiagramProjector
	{
		private Matrix matrix = new Matrix();
		private Rectangle mappingBounds;

		public Rectangle MappingBounds { get { return mappingBounds; } }
		public Matrix Matrix { get { return matrix; } }
		
		public XYDiagramProjector(Rectangle mappingBounds)
		{
			this.mappingBounds = mappingBounds;

			IntializeMatrix();
		}

		DiagramPoint IXYDiagramProjector.Project(DiagramPoint diagramPoint)
		{
			return MatrixTransform.ApplyTransform(matrix, diagramPoint);
		}

		private void IntializeMatrix()
		{
			// Appended in this order, (x, y) becomes (x + Left, Bottom - y): with Left 10 and
			// Bottom 120, point (5, 30) maps to (15, 90).
			matrix.Scale(1f, -1f, MatrixOrder.Append);
			matrix.Translate(mappingBounds.Left, mappingBounds.Bottom, MatrixOrder.Append);
		}
	}
}
