/*
 * Describes the on-screen geometry of a single series point for hit testing and drawing. The base
 * class reports an empty hit region. The point layout adds the area of its polygon. The area
 * layout also carries a base point and a gradient-orientation flag, and it inherits the same
 * polygon-based hit region.
 */
namespace DevExpress.XtraCharts.Native {
	using System.Drawing;
	using System.Windows.Forms;
	using DevExpress.Data.Browsing;
	using DevExpress.XtraCharts.Native;

	public abstract class SeriesPointLayout {
		public virtual Region CalculateHitRegion() {
			return GraphicUtils.GetEmptyRegion();
		}
		protected SeriesPointLayout() {
		}
	}
	public class PointSeriesPointLayout : SeriesPointLayout {
		Point point;
		IPolygon polygon;
		public Point Point { get { return point; } }
		public IPolygon Polygon { get { return polygon; } }
		public PointSeriesPointLayout(Point point, IPolygon polygon) : base() {
			this.point = point;
			this.polygon = polygon;
		}
		/// <summary>
		/// Starts from the empty base region and unions in the polygon's region. The temporary
		/// region is disposed once it has been merged.
		/// </summary>
		public override Region CalculateHitRegion() {
			Region result = base.CalculateHitRegion();
			using(Region pointRegion = GraphicUtils.MakeRegion(polygon))
				result.Union(pointRegion);
			return result;
		}
	}
	/// <summary>
	/// The hit region is not overridden here, so hit tests cover the polygon only. BasePoint and
	/// GradientRotated are used only as drawing data.
	/// </summary>
	public class AreaSeriesPointLayout : PointSeriesPointLayout {
		bool gradientRotated;
		Point basePoint;
		public bool GradientRotated { get { return gradientRotated; } }
		public Point BasePoint { get { return basePoint; } }
		public AreaSeriesPointLayout(Point point, Point basePoint, IPolygon polygon, bool gradientRotated) : base(point, polygon) {
			this.basePoint = basePoint;
			this.gradientRotated = gradientRotated;
		}
	}
}
