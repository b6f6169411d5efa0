/*
 * A square hit region around a center. Its half side is half the larger of size and the minimum
 * pixel dimension, which starts at zero. ContainsPoint tests that square with its edges included.
 * DistanceTo gives zero inside it and, outside, the distance to its nearest edge or corner.
 */
using System;
using System.Drawing;

namespace Apex.UI.Input
{
    /// <summary>
    /// A square region around a point; its side is its size, or the minimum pixel dimension when
    /// that is larger.
    /// </summary>
    public sealed class RectangularRegion : CanvasRegion
    {
        private PointF center;
        private float size;
        private float minimumDimension;

        public RectangularRegion(PointF center, float size, object cookie)
            : base(InputRegionType.Circle, cookie)
        {
            this.center = center;
            this.size = size;
        }

        public PointF GetAnyPointInExtent()
        {
            return center;
        }

        public void SetMinimumPixelDimension(float value)
        {
            minimumDimension = value;
        }

        public bool ContainsPoint(PointF point)
        {
            float half = Math.Max(size, minimumDimension) / 2f;
            return Math.Abs(point.X - center.X) <= half && Math.Abs(point.Y - center.Y) <= half;
        }

        public override double DistanceTo(PointF point)
        {
            float half = Math.Max(size, minimumDimension) / 2f;
            // Example: size 4 and minimum 10 make half 5, so a point 8 to the right of and 2 below
            // the center gives dx = 3, dy = 0 and distance 3.
            double dx = Math.Max(0d, Math.Abs(point.X - center.X) - half), dy = Math.Max(0d, Math.Abs(point.Y - center.Y) - half);
            return Math.Sqrt(dx * dx + dy * dy);
        }

        internal override void Rescale(float scale)
        {
            // Only the center moves, while size and minimum keep their values.
            center = new PointF(center.X * scale, center.Y * scale);
        }
    }
}
