/*
 * Hit-tests the leaves of a scene against one point. FindAt stores the point, starts a fresh
 * result list and lets the render context walk the scene, which calls VisitLeaf for each leaf.
 * VisitLeaf keeps an item when its nearest distance is within the tolerance set earlier by
 * SetTolerance. The tolerance starts at zero, so without that call only exact hits count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Finds the graphic items of a scene that pass within a tolerance of a point, in eye units.
    /// </summary>
    public sealed class SceneQueryTool : SceneVisitor
    {
        private readonly DrawingView view;
        private double tolerance;
        private Point2D point;
        /// <summary>
        /// FindAt replaces this list on every call, so a list it returned earlier is not changed by
        /// later queries.
        /// </summary>
        private ArrayList found;

        public SceneQueryTool(DrawingView view)
        {
            this.view = view;
        }

        /// <summary>
        /// The tolerance is the smaller component of the given vector.
        /// </summary>
        public void SetTolerance(CoordinateTransform value)
        {
            // Signs are ignored, so a vector of (-3, 2) gives a tolerance of 2.
            tolerance = value.GetMinimumComponent();
        }

        public IList FindAt(RenderContext context, Point2D at)
        {
            point = at;
            found = new ArrayList();
            context.Accept(this);
            return found;
        }

        public override void VisitLeaf(SceneLeaf leaf)
        {
            GraphicItem item = leaf.GetItem();
            if (item != null && Distance(item) <= tolerance)
            {
                found.Add(item);
            }
        }

        private double Distance(GraphicItem item)
        {
            // Points are mapped with view.Transform(Space.Eye, Space.Local, p) before measuring.
            // Items that are not Geometry, or that have fewer than two points, are measured to
            // their nearest point. An item with no points gets infinity and never matches.
            List<Point2D> points = item.GetPoints().Select(p => view.Transform(Space.Eye, Space.Local, p)).ToList();
            if (!(item is Geometry) || points.Count < 2)
            {
                return points.Count == 0 ? double.PositiveInfinity : points.Min(p => p.DistanceTo(point));
            }
            Polyline2 polyline = item as Polyline2;
            if (polyline != null && polyline.IsClosed)
            {
                // A closed polyline repeats its first point, so the loop also measures the closing
                // edge.
                points.Add(points[0]);
            }
            double best = double.PositiveInfinity;
            for (int i = 1; i < points.Count; i++)
            {
                best = Math.Min(best, SegmentDistance(points[i - 1], points[i]));
            }
            return best;
        }

        private double SegmentDistance(Point2D a, Point2D b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, length = dx * dx + dy * dy;
            // t is the query point's projection onto the segment, clamped to [0, 1], and a
            // zero-length segment uses a. Example: a (0,0), b (4,0) and point (6,1) give t =
            // 24/16, clamped to 1, so the nearest point is (4,0) at distance √5.
            double t = length == 0d ? 0d : Math.Max(0d, Math.Min(1d, ((point.X - a.X) * dx + (point.Y - a.Y) * dy) / length));
            return new Point2D(a.X + t * dx, a.Y + t * dy).DistanceTo(point);
        }
    }
}
