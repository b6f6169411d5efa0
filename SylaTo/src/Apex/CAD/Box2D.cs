/*
 * Holds an axis-aligned box as a corner point plus a size, and works out the far edges from them
 * on each call. Changing the corner or the size with the setters moves the maximum edges along
 * with it.
 */
using Apex.CAD.SceneGraph;
using System;

namespace Apex.CAD
{
    /// <summary>
    /// An axis-aligned box kept as its lower left corner and its size.
    /// </summary>
    [Serializable]
    public sealed class Box2D
    {
        private Point2D origin;

        private CoordinateTransform size;

        public Box2D()
        {
            origin = Point2D.Origin;
            size = CoordinateTransform.Empty;
        }

        /// <summary>
        /// A box centred on the given point with the given half-extent.
        /// </summary>
        public Box2D(Point2D center, CoordinateTransform halfSize)
        {
            // Moves the centre back by the half-extent to reach the corner, then doubles the
            // half-extent to get the full size. The centre therefore stays midway between the
            // minimum and maximum edges.
            origin = center.Offset(CoordinateTransform.Negate(halfSize));
            size = CoordinateTransform.Scale(2d, halfSize);
        }

        public Point2D GetOrigin()
        {
            return origin;
        }

        public void SetOrigin(Point2D value)
        {
            origin = value;
        }

        public CoordinateTransform GetSize()
        {
            return size;
        }

        public void SetSize(CoordinateTransform value)
        {
            size = value;
        }

        public double GetMinX()
        {
            return origin.X;
        }

        public double GetMinY()
        {
            return origin.Y;
        }

        /// <summary>
        /// Computed from the stored corner and width on every call, so it follows any SetOrigin or
        /// SetSize. For example, MinX 3 with width 4 gives 7.
        /// </summary>
        public double GetMaxX()
        {
            return origin.X + size.GetWidth();
        }

        public double GetMaxY()
        {
            return origin.Y + size.GetHeight();
        }
    }
}
