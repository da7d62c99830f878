namespace Valdezo.Common
{
    /// <summary>
    /// A cell position on a slide panel grid. Two points are equal when their x and y are.
    /// </summary>
    public class Point
    {
        public int x;
        public int y;

        public Point(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// A new point at (0, 0).
        /// </summary>
        public static Point zero
        {
            get { return new Point(0, 0); }
        }

        public static bool operator ==(Point a, Point b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Point a, Point b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj as Point;
        }

        public override int GetHashCode()
        {
            return x * 31 + y;
        }
    }
}
