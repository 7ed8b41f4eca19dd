// Stand-in for the DevExpress.XtraCharts geometry core that 011 builds on: DiagramPoint, the plane
// rectangles (PlaneRectangle, ZPlaneRectangle, YPlaneRectangle), Polygon, Box, Ellipse and Pie, and
// MathUtils. Plain geometry, written from 011's callers.
using System;
using System.Collections;
using System.Drawing;

namespace DevExpress.XtraCharts.Native {
	/// <summary>
	/// Holds double-precision 3-D geometry for charts: points that convert to and from GDI+ points,
	/// polygons with a test for lying in one plane, rectangles in the X, Y or Z plane, axis-aligned
	/// boxes, and ellipses and elliptic sectors measured in radians. A box builds its six faces as
	/// plane rectangles. Box.Contains then compares a given rectangle with those faces through
	/// PlaneRectangle.Equals, which matches on exact type, corner and both sides.
	/// </summary>
	public static class MathUtils {
		public const double Epsilon = 1e-9;
		/// <summary>
		/// -1, 0 or 1; values closer than Epsilon compare equal.
		/// </summary>
		public static int CompareDoubles(double a, double b) {
			double delta = a - b;
			if(Math.Abs(delta) < Epsilon)
				return 0;
			return delta < 0 ? -1 : 1;
		}
		public static double Degree2Radian(double degree) {
			return degree * Math.PI / 180.0;
		}
		public static double Radian2Degree(double radian) {
			return radian * 180.0 / Math.PI;
		}
		/// <summary>
		/// The same angle within 0 (inclusive) and 360 (exclusive) degrees.
		/// </summary>
		public static double NormalizeDegree(double degree) {
			double result = degree % 360.0;
			return result < 0 ? result + 360.0 : result;
		}
	}

	public struct DiagramPoint {
		public static readonly DiagramPoint Zero = new DiagramPoint(0, 0, 0);
		double x, y, z;
		public DiagramPoint(double x, double y) : this(x, y, 0) {
		}
		public DiagramPoint(double x, double y, double z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public double X { get { return x; } set { x = value; } }
		public double Y { get { return y; } set { y = value; } }
		public double Z { get { return z; } set { z = value; } }
		public void Offset(double dx, double dy, double dz) {
			x += dx;
			y += dy;
			z += dz;
		}
		public static DiagramPoint Middle(DiagramPoint p1, DiagramPoint p2) {
			return new DiagramPoint((p1.x + p2.x) / 2, (p1.y + p2.y) / 2, (p1.z + p2.z) / 2);
		}
		public static DiagramPoint Round(DiagramPoint p) {
			return new DiagramPoint(Math.Round(p.x), Math.Round(p.y), Math.Round(p.z));
		}
		public static PointF[] Convert(DiagramPoint[] points) {
			PointF[] result = new PointF[points.Length];
			for(int i = 0; i < points.Length; i++)
				result[i] = (PointF)points[i];
			return result;
		}
		public static implicit operator DiagramPoint(PointF p) {
			return new DiagramPoint(p.X, p.Y);
		}
		public static implicit operator DiagramPoint(Point p) {
			return new DiagramPoint(p.X, p.Y);
		}
		public static implicit operator PointF(DiagramPoint p) {
			return new PointF((float)p.x, (float)p.y);
		}
		public static explicit operator Point(DiagramPoint p) {
			return new Point((int)Math.Round(p.x), (int)Math.Round(p.y));
		}
		public static bool operator ==(DiagramPoint p1, DiagramPoint p2) {
			return p1.x == p2.x && p1.y == p2.y && p1.z == p2.z;
		}
		public static bool operator !=(DiagramPoint p1, DiagramPoint p2) {
			return !(p1 == p2);
		}
		public override bool Equals(object obj) {
			return obj is DiagramPoint && this == (DiagramPoint)obj;
		}
		public override int GetHashCode() {
			return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
		}
		public override string ToString() {
			return string.Format("({0}; {1}; {2})", x, y, z);
		}
	}

	public abstract class Polygon {
		int weight;
		public int Weight { get { return weight; } set { weight = value; } }
		public abstract DiagramPoint[] GetVertices();
		/// <summary>
		/// Whether both polygons lie in one plane: all vertices of the other satisfy the plane
		/// equation of this one's first three.
		/// </summary>
		public bool IsOnePlane(Polygon polygon) {
			DiagramPoint[] v = GetVertices();
			double ax = v[1].X - v[0].X, ay = v[1].Y - v[0].Y, az = v[1].Z - v[0].Z;
			double bx = v[2].X - v[0].X, by = v[2].Y - v[0].Y, bz = v[2].Z - v[0].Z;
			double nx = ay * bz - az * by, ny = az * bx - ax * bz, nz = ax * by - ay * bx;
			foreach(DiagramPoint p in polygon.GetVertices())
				if(MathUtils.CompareDoubles(nx * (p.X - v[0].X) + ny * (p.Y - v[0].Y) + nz * (p.Z - v[0].Z), 0) != 0)
					return false;
			return true;
		}
	}

	/// <summary>
	/// A rectangle lying in one of the coordinate planes, given by its corner and two sides.
	/// </summary>
	public abstract class PlaneRectangle : Polygon {
		DiagramPoint location;
		double width, height;
		protected PlaneRectangle(DiagramPoint location, double width, double height) {
			this.location = location;
			this.width = width;
			this.height = height;
		}
		public DiagramPoint Location { get { return location; } }
		public double Width { get { return width; } }
		public double Height { get { return height; } }
		public override int GetHashCode() {
			return location.GetHashCode() ^ width.GetHashCode() ^ height.GetHashCode() ^ GetType().GetHashCode();
		}
		public override bool Equals(object obj) {
			PlaneRectangle rect = obj as PlaneRectangle;
			return rect != null && rect.GetType() == GetType() && rect.location == location && rect.width == width && rect.height == height;
		}
	}

	/// <summary>
	/// A rectangle of constant Z: the screen plane. Converts to and from GDI+ rectangles.
	/// </summary>
	public class ZPlaneRectangle : PlaneRectangle {
		public static readonly ZPlaneRectangle Empty = new ZPlaneRectangle(DiagramPoint.Zero, 0, 0);
		public ZPlaneRectangle(DiagramPoint location, double width, double height) : base(location, width, height) {
		}
		public ZPlaneRectangle(DiagramPoint corner1, DiagramPoint corner2)
			: this(new DiagramPoint(Math.Min(corner1.X, corner2.X), Math.Min(corner1.Y, corner2.Y), corner1.Z), Math.Abs(corner1.X - corner2.X), Math.Abs(corner1.Y - corner2.Y)) {
		}
		public double Left { get { return Location.X; } }
		public double Top { get { return Location.Y; } }
		public double Right { get { return Location.X + Width; } }
		public double Bottom { get { return Location.Y + Height; } }
		public double X { get { return Location.X; } }
		public double Y { get { return Location.Y; } }
		public SizeF Size { get { return new SizeF((float)Width, (float)Height); } }
		public static ZPlaneRectangle MakeRectangle(DiagramPoint corner1, DiagramPoint corner2) {
			return new ZPlaneRectangle(corner1, corner2);
		}
		public ZPlaneRectangle Inflate(double dx, double dy) {
			return new ZPlaneRectangle(new DiagramPoint(Left - dx, Top - dy, Location.Z), Width + dx * 2, Height + dy * 2);
		}
		public ZPlaneRectangle Round() {
			DiagramPoint topLeft = DiagramPoint.Round(Location);
			return new ZPlaneRectangle(topLeft, Math.Round(Right) - topLeft.X, Math.Round(Bottom) - topLeft.Y);
		}
		public ZPlaneRectangle Offset(double dx, double dy) {
			return new ZPlaneRectangle(new DiagramPoint(Left + dx, Top + dy, Location.Z), Width, Height);
		}
		public override DiagramPoint[] GetVertices() {
			return new DiagramPoint[] { Location, new DiagramPoint(Right, Top, Location.Z), new DiagramPoint(Right, Bottom, Location.Z), new DiagramPoint(Left, Bottom, Location.Z) };
		}
		public static implicit operator RectangleF(ZPlaneRectangle rect) {
			return new RectangleF((float)rect.Left, (float)rect.Top, (float)rect.Width, (float)rect.Height);
		}
		public static explicit operator Rectangle(ZPlaneRectangle rect) {
			return GraphicUtils.RoundRectangle(rect);
		}
		public static implicit operator ZPlaneRectangle(Rectangle rect) {
			return new ZPlaneRectangle(new DiagramPoint(rect.X, rect.Y), rect.Width, rect.Height);
		}
		public static implicit operator ZPlaneRectangle(RectangleF rect) {
			return new ZPlaneRectangle(new DiagramPoint(rect.X, rect.Y), rect.Width, rect.Height);
		}
	}

	/// <summary>
	/// A rectangle of constant Y (a horizontal face): width along X, height along Z.
	/// </summary>
	public class YPlaneRectangle : PlaneRectangle, IBoxPlane {
		BoxPlane boxPlane;
		public YPlaneRectangle(DiagramPoint location, double width, double depth, BoxPlane boxPlane) : base(location, width, depth) {
			this.boxPlane = boxPlane;
		}
		public BoxPlane BoxPlane { get { return boxPlane; } }
		public override DiagramPoint[] GetVertices() {
			DiagramPoint p = Location;
			return new DiagramPoint[] { p, new DiagramPoint(p.X + Width, p.Y, p.Z), new DiagramPoint(p.X + Width, p.Y, p.Z + Height), new DiagramPoint(p.X, p.Y, p.Z + Height) };
		}
	}
	/// <summary>
	/// A rectangle of constant X (a side face): width along Z, height along Y.
	/// </summary>
	public class XPlaneRectangle : PlaneRectangle, IBoxPlane {
		BoxPlane boxPlane;
		public XPlaneRectangle(DiagramPoint location, double depth, double height, BoxPlane boxPlane) : base(location, depth, height) {
			this.boxPlane = boxPlane;
		}
		public BoxPlane BoxPlane { get { return boxPlane; } }
		public override DiagramPoint[] GetVertices() {
			DiagramPoint p = Location;
			return new DiagramPoint[] { p, new DiagramPoint(p.X, p.Y, p.Z + Width), new DiagramPoint(p.X, p.Y + Height, p.Z + Width), new DiagramPoint(p.X, p.Y + Height, p.Z) };
		}
	}

	/// <summary>
	/// An axis-aligned box: corner, width (X), height (Y) and depth (Z).
	/// </summary>
	public class Box {
		DiagramPoint location;
		double width, height, depth;
		public Box(DiagramPoint location, double width, double height, double depth) {
			this.location = location;
			this.width = width;
			this.height = height;
			this.depth = depth;
		}
		public DiagramPoint Location { get { return location; } }
		public double Width { get { return width; } set { width = value; } }
		public double Height { get { return height; } set { height = value; } }
		public double Depth { get { return depth; } set { depth = value; } }
		public YPlaneRectangle Top {
			get { return new YPlaneRectangle(new DiagramPoint(location.X, location.Y + height, location.Z), width, depth, BoxPlane.Top); }
		}
		public PlaneRectangle[] GetPlanes() {
			DiagramPoint p = location;
			return new PlaneRectangle[] {
				new ZPlaneRectangle(new DiagramPoint(p.X, p.Y, p.Z + depth), width, height),
				new ZPlaneRectangle(p, width, height),
				new YPlaneRectangle(p, width, depth, BoxPlane.Bottom),
				Top,
				new XPlaneRectangle(p, depth, height, BoxPlane.Left),
				new XPlaneRectangle(new DiagramPoint(p.X + width, p.Y, p.Z), depth, height, BoxPlane.Right) };
		}
		public bool Contains(PlaneRectangle rect) {
			foreach(PlaneRectangle plane in GetPlanes())
				if(plane.Equals(rect))
					return true;
			return false;
		}
	}

	public class Ellipse {
		RectangleF bounds;
		public Ellipse(RectangleF bounds) {
			this.bounds = bounds;
		}
		public RectangleF Bounds { get { return bounds; } }
		public PointF Center { get { return new PointF(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2); } }
		/// <summary>
		/// The point of the ellipse at an angle in radians, counter-clockwise with Y up.
		/// </summary>
		public PointF CalcPoint(double angle) {
			PointF center = Center;
			return new PointF((float)(center.X + Math.Cos(angle) * bounds.Width / 2), (float)(center.Y - Math.Sin(angle) * bounds.Height / 2));
		}
	}

	/// <summary>
	/// A sector of an ellipse; angles in radians, counter-clockwise with Y up.
	/// </summary>
	public class Pie {
		double startAngle;
		double sweepAngle;
		Ellipse ellipse;
		SeriesPoint point;
		public Pie(double startAngle, double sweepAngle, Ellipse ellipse, SeriesPoint point) {
			this.startAngle = startAngle;
			this.sweepAngle = sweepAngle;
			this.ellipse = ellipse;
			this.point = point;
		}
		public static Pie FromSweepAngle(double startAngle, double sweepAngle, Ellipse ellipse) {
			return new Pie(startAngle, sweepAngle, ellipse, null);
		}
		public double StartAngle { get { return startAngle; } }
		public double SweepAngle { get { return sweepAngle; } }
		public double FinishAngle { get { return startAngle + sweepAngle; } }
		public double HalfAngle { get { return startAngle + sweepAngle / 2; } }
		public float StartAngleInDegrees { get { return (float)MathUtils.Radian2Degree(startAngle); } }
		public float SweepAngleInDegrees { get { return (float)MathUtils.Radian2Degree(sweepAngle); } }
		public Ellipse Ellipse { get { return ellipse; } }
		public SeriesPoint Point { get { return point; } }
		public PointF CenterPoint { get { return ellipse.Center; } }
		public PointF StartPoint { get { return ellipse.CalcPoint(startAngle); } }
		public PointF FinishPoint { get { return ellipse.CalcPoint(FinishAngle); } }
	}
}
