/*
 * Represents a four-cornered polygon on a box plane, with the corners kept in perimeter order v1
 * to v4. The half properties split the quad through the midpoints of two opposite edges and build
 * a new quad each time. Every half keeps the same BoxPlane, so halves can be split again.
 */
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Native {
	public class PlaneQuad : Polygon, IBoxPlane {
		private DiagramPoint[] vertices;
		
		// IBoxPlane implementation

		private BoxPlane boxPlane;
		public BoxPlane BoxPlane {
			get { return boxPlane; }
		}

		/// <summary>
		/// Splits edges 0-1 and 2-3 at their midpoints and keeps vertices 0 and 3.
		/// </summary>
		public PlaneQuad LeftHalf {
			get { return new PlaneQuad(vertices[0], DiagramPoint.Middle(vertices[0], vertices[1]), DiagramPoint.Middle(vertices[2], vertices[3]), vertices[3], boxPlane); }
		}
		public PlaneQuad RightHalf {
			get { return new PlaneQuad(DiagramPoint.Middle(vertices[0], vertices[1]), vertices[1], vertices[2], DiagramPoint.Middle(vertices[2], vertices[3]), boxPlane); }
		}
		/// <summary>
		/// Splits edges 0-3 and 1-2 and keeps vertices 2 and 3; BottomHalf keeps 0 and 1.
		/// </summary>
		public PlaneQuad TopHalf {
			get { return new PlaneQuad(DiagramPoint.Middle(vertices[0], vertices[3]), DiagramPoint.Middle(vertices[1], vertices[2]), vertices[2], vertices[3], boxPlane); }
		}
		public PlaneQuad BottomHalf {
			get { return new PlaneQuad(vertices[0], vertices[1], DiagramPoint.Middle(vertices[1], vertices[2]), DiagramPoint.Middle(vertices[0], vertices[3]), boxPlane); }
		}

		public PlaneQuad(DiagramPoint v1, DiagramPoint v2, DiagramPoint v3, DiagramPoint v4, BoxPlane boxPlane) {
			this.vertices = new DiagramPoint[4];
			vertices[0] = v1;
			vertices[1] = v2;
			vertices[2] = v3;
			vertices[3] = v4;
			this.boxPlane = boxPlane;
		}

		/// <summary>
		/// Returns the stored array itself, so writes to it change this quad.
		/// </summary>
		public override DiagramPoint[] GetVertices() {
			return vertices;
		}
	}
}
