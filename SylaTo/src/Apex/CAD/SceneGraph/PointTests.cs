using System;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Comparisons of points.
    /// </summary>
    public static class PointTests
    {
        public static bool AreEqual(Point2D a, Point2D b)
        {
            return Point2D.AreEqual(a, b);
        }

        /// <summary>
        /// Whether the other point lies within the tolerance of the point on each axis.
        /// </summary>
        public static bool IsNear(Point2D point, CoordinateTransform tolerance, Point2D other)
        {
            return Math.Abs(other.X - point.X) <= Math.Abs(tolerance.GetWidth()) && Math.Abs(other.Y - point.Y) <= Math.Abs(tolerance.GetHeight());
        }
    }
}
