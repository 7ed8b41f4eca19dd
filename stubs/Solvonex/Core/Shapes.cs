// Stand-in for Solvonex's hit testing: Shapes.Triangle cuts the triangle between a rectangle's side
// and its centre; HitTest.Contains tells whether a point lies in a polygon.
using System.Drawing;
using Solvonex.Types;

namespace Solvonex.Objects
{
    public static class Shapes
    {
        public static Point[] Triangle(Rectangle r, AlignmentQuadSide side)
        {
            Point c = new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
            switch (side)
            {
                case AlignmentQuadSide.Left: return new Point[] { new Point(r.Left, r.Top), new Point(r.Left, r.Bottom), c };
                case AlignmentQuadSide.Right: return new Point[] { new Point(r.Right, r.Top), new Point(r.Right, r.Bottom), c };
                case AlignmentQuadSide.Top: return new Point[] { new Point(r.Left, r.Top), new Point(r.Right, r.Top), c };
                default: return new Point[] { new Point(r.Left, r.Bottom), new Point(r.Right, r.Bottom), c };
            }
        }
    }

    public static class HitTest
    {
        /// <summary>Even-odd test; a point on an edge may fall either way.</summary>
        public static bool Contains(int x, int y, Point[] polygon)
        {
            bool inside = false;
            for (int i = 0, j = polygon.Length - 1; i < polygon.Length; j = i++)
            {
                Point a = polygon[i];
                Point b = polygon[j];
                if ((a.Y > y) != (b.Y > y) && x < (double)(b.X - a.X) * (y - a.Y) / (b.Y - a.Y) + a.X) inside = !inside;
            }
            return inside;
        }
    }
}
