// Stand-in for Solvonex's iRectangle: a rectangle as a class, changed in place. Setting Left or Top
// moves it (size kept); setting Right, Bottom, Width or Height resizes it (Left/Top kept).
using System.Drawing;

namespace Solvonex.Classes
{
    public class iRectangle
    {
        private int m_Left;
        private int m_Top;
        private int m_Width;
        private int m_Height;

        public int Left { get { return m_Left; } set { m_Left = value; } }
        public int Top { get { return m_Top; } set { m_Top = value; } }
        public int Width { get { return m_Width; } set { m_Width = value; } }
        public int Height { get { return m_Height; } set { m_Height = value; } }
        public int Right { get { return m_Left + m_Width; } set { m_Width = value - m_Left; } }
        public int Bottom { get { return m_Top + m_Height; } set { m_Height = value - m_Top; } }

        public static Rectangle FromLTRB(int left, int top, int right, int bottom)
        {
            return Rectangle.FromLTRB(left, top, right, bottom);
        }
    }
}
