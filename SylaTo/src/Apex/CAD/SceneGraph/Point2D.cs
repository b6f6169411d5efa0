/*
 * Immutable 2D point with per-axis scaling, offsetting and distance. Empty uses NaN coordinates,
 * and IsEmpty tests for NaN on either axis.
 */
using System;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// A point in a plane. NaN coordinates mark an empty point.
    /// </summary>
    [Serializable]
    public struct Point2D
    {
        public static readonly Point2D Origin = new Point2D(0d, 0d);

        public static readonly Point2D Empty = new Point2D(double.NaN, double.NaN);

        public readonly double X;

        public readonly double Y;

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double GetX()
        {
            return X;
        }

        public double GetY()
        {
            return Y;
        }

        public bool IsEmpty()
        {
            return double.IsNaN(X) || double.IsNaN(Y);
        }

        public Point2D Offset(CoordinateTransform vector)
        {
            return new Point2D(X + vector.GetWidth(), Y + vector.GetHeight());
        }

        public Point2D Scale(double factor)
        {
            return new Point2D(X * factor, Y * factor);
        }

        /// <summary>
        /// Scales each coordinate by the matching component of the vector.
        /// </summary>
        public Point2D Scale(CoordinateTransform transform)
        {
            // Example: (2, 3) scaled by width 4 and height 5 gives (8, 15).
            return new Point2D(X * transform.GetWidth(), Y * transform.GetHeight());
        }

        public double DistanceTo(Point2D other)
        {
            double dx = other.X - X, dy = other.Y - Y;
            // Euclidean distance; the result is NaN if either point is empty.
            return Math.Sqrt(dx * dx + dy * dy);
        }

        public static bool AreEqual(Point2D a, Point2D b)
        {
            // double.Equals treats NaN as equal to NaN, so two empty points compare equal here,
            // which == on the coordinates would not do.
            return a.X.Equals(b.X) && a.Y.Equals(b.Y);
        }

        public static bool AreDifferent(Point2D a, Point2D b)
        {
            return !AreEqual(a, b);
        }

        public override string ToString()
        {
            // Numbers are formatted with the current culture, so the decimal separator may itself
            // be a comma.
            return X + ", " + Y;
        }
    }
}
