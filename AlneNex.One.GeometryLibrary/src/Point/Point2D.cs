/*
 * Planar point whose constructors leave Z at 0; Clone and subtraction build new Point2D values
 * from X and Y only.
 */
namespace AlneNex.One.GeometryLibrary.Point
{
    public class Point2D : BasePoint
    {
        public Point2D(double x, double y) : base(x, y, 0)
        {
        }

        public Point2D()
        {
        }

        public override object Clone()
        {
            return new Point2D(this.X, this.Y);
        }

        /// <summary>
        /// (5,3) minus (2,1) gives (3,2), with Z 0.
        /// </summary>
        public static Point2D operator -(Point2D b, Point2D c)
        {
            double x = b.X - c.X;
            double y = b.Y - c.Y;
            return new Point2D(x, y);
        }
    }
}
