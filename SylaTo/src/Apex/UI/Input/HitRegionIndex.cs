using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Apex.UI.Input
{
    /// <summary>
    /// The hit regions of a behaviour: points and lines in zoomed drawing units. Queries return
    /// the regions within a distance of a point.
    /// </summary>
    public sealed class HitRegionIndex : IDisposable
    {
        private List<CanvasRegion> points = new List<CanvasRegion>();
        private List<CanvasRegion> lines = new List<CanvasRegion>();
        private RectangleF view = RectangleF.Empty;

        /// <summary>
        /// The part of the index on screen; an empty view leaves every region in play.
        /// </summary>
        public void SetView(RectangleF value)
        {
            view = value;
        }

        public void LoadPoints(float size, IEnumerable<KeyValuePair<PointF, object>> items)
        {
            foreach (KeyValuePair<PointF, object> item in items)
            {
                AddPoint(item.Key, size, item.Value);
            }
        }

        public RectangularRegion AddPoint(PointF point, float size, object cookie)
        {
            RectangularRegion region = new RectangularRegion(point, size, cookie);
            points.Add(region);
            return region;
        }

        public void AddLine(PointF start, PointF end, float width, object cookie)
        {
            lines.Add(new LineRegion(start, end, width, cookie));
        }

        public void ClearLines()
        {
            Invalidate(lines);
            lines = new List<CanvasRegion>();
        }

        public void Clear()
        {
            ClearLines();
            Invalidate(points);
            points = new List<CanvasRegion>();
        }

        public void Rescale(float scale)
        {
            foreach (CanvasRegion region in points.Concat(lines))
            {
                region.Rescale(scale);
            }
        }

        /// <summary>
        /// Drops removed regions and frees the spare room of the lists.
        /// </summary>
        public void Pack()
        {
            points.RemoveAll(r => r.Invalid);
            lines.RemoveAll(r => r.Invalid);
            points.TrimExcess();
            lines.TrimExcess();
        }

        public IEnumerable<CanvasRegion> FindNear(PointF point, double distance)
        {
            if (!view.IsEmpty && !RectangleF.Inflate(view, (float)distance, (float)distance).Contains(point))
            {
                return Enumerable.Empty<CanvasRegion>();
            }
            return points.Concat(lines).Where(r => r.DistanceTo(point) <= distance).ToList();
        }

        private static void Invalidate(IEnumerable<CanvasRegion> regions)
        {
            foreach (CanvasRegion region in regions)
            {
                region.Invalid = true;
            }
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
