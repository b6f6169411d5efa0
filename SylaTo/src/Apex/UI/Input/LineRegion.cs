/*
 * A hit region shaped like a thick line. DistanceTo measures from a point to the segment and
 * subtracts half the width, so points inside the stroke are at distance zero.
 */
using System;
using System.Drawing;

namespace Apex.UI.Input
{
    /// <summary>
    /// A region along a line segment.
    /// </summary>
    public sealed class LineRegion : CanvasRegion
    {
        private PointF start, end;
        private readonly float width;

        public LineRegion(PointF start, PointF end, float width, object cookie)
            : base(InputRegionType.LineSegment, cookie)
        {
            this.start = start;
            this.end = end;
            this.width = width;
        }

        public override double DistanceTo(PointF point)
        {
            double dx = end.X - start.X, dy = end.Y - start.Y, length = dx * dx + dy * dy;
            // Example: start (0, 0), end (10, 0), width 4 and point (5, 3) give t = 0.5 and a
            // nearest point of (5, 0) at 3; subtracting 2 gives 1.
            double t = length == 0d ? 0d : Math.Max(0d, Math.Min(1d, ((point.X - start.X) * dx + (point.Y - start.Y) * dy) / length));
            double px = start.X + t * dx - point.X, py = start.Y + t * dy - point.Y;
            return Math.Max(0d, Math.Sqrt(px * px + py * py) - width / 2d);
        }

        internal override void Rescale(float scale)
        {
            // Only the endpoints are scaled, and the width stays as given.
            start = new PointF(start.X * scale, start.Y * scale);
            end = new PointF(end.X * scale, end.Y * scale);
        }
    }
}
