/*
 * Turns a 3D bar's box into a beveled shape. A band of 5% of the smaller of width and depth,
 * capped at the height, is cut off the top of the box. It is replaced by an inset top rectangle
 * and four sloped facets joining the shortened box's top edges to it. GetPlanes returns the box's
 * planes plus those five polygons, and Contains tells whether a polygon belongs to this bar. With
 * a bevel width of zero or less only the box is used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Native {
	public class Bar3DSeriesPointLayout : SeriesPointLayout {
	#region Fields
		public const double facetPercent = 0.05;
		Box box;
		PlaneQuad[] facets;
		YPlaneRectangle topRectangle = null;
	#endregion
		/// <summary>
		/// Example: width 20, depth 10, height 3 gives a bevel of 0.5. The top rectangle sits 0.5
		/// in and 3 up with size 19 by 9, and the box height drops to 2.5.
		/// </summary>
		public Bar3DSeriesPointLayout(Box box) {
			double minBoxSide = Math.Min(box.Width, box.Depth);
			double facetWidth = minBoxSide * facetPercent;
			// Capping at the height keeps the shortened box height from going below zero.
			if (facetWidth > box.Height)
				facetWidth = box.Height;
			if (facetWidth > 0) {
				DiagramPoint topRectangleLocation = box.Location;
				topRectangleLocation.Offset(facetWidth, box.Height, facetWidth);
				topRectangle = new YPlaneRectangle(topRectangleLocation, box.Width - facetWidth * 2.0, box.Depth - facetWidth * 2.0, BoxPlane.Top);				
				box.Height -= facetWidth;
				DiagramPoint[] innerDiagramPoints = topRectangle.GetVertices();
				DiagramPoint[] outerDiagramPoints = box.Top.GetVertices();
				// Facet i joins outer top edge i to i+1 with the matching inner edge, listed in
				// reverse to close the quad. Its plane flags name the side it slopes toward.
				facets = new PlaneQuad[4];
				facets[0] = new PlaneQuad(outerDiagramPoints[0], outerDiagramPoints[1], innerDiagramPoints[1], innerDiagramPoints[0], BoxPlane.Back | BoxPlane.Top);
				facets[1] = new PlaneQuad(outerDiagramPoints[1], outerDiagramPoints[2], innerDiagramPoints[2], innerDiagramPoints[1], BoxPlane.Right | BoxPlane.Top);
				facets[2] = new PlaneQuad(outerDiagramPoints[2], outerDiagramPoints[3], innerDiagramPoints[3], innerDiagramPoints[2], BoxPlane.Fore | BoxPlane.Top);
				facets[3] = new PlaneQuad(outerDiagramPoints[3], outerDiagramPoints[0], innerDiagramPoints[0], innerDiagramPoints[3], BoxPlane.Left | BoxPlane.Top);
			}
			this.box = box;
		}

		/// <summary>
		/// Plane rectangles match by box containment or by a hash code equal to the top
		/// rectangle's; facets match only by reference.
		/// </summary>
		public bool Contains(Polygon polygon) {
			PlaneRectangle planeRectangle = polygon as PlaneRectangle;
			if (planeRectangle != null) {
				if (box.Contains(planeRectangle))
					return true;
				return topRectangle != null && planeRectangle.GetHashCode() == topRectangle.GetHashCode(); 
			}
			if (facets != null)
				foreach (PlaneQuad facet in facets)
					if ((object)facet == (object)polygon)
						return true;
			return false;
		}

		public Polygon[] GetPlanes() {
			if (topRectangle == null)
				return box.GetPlanes();
			ArrayList planes = new ArrayList();
			planes.AddRange(box.GetPlanes());
			planes.Add(topRectangle);
			planes.AddRange(facets);
			return (Polygon[])planes.ToArray(typeof(Polygon));
		}
	}
}
