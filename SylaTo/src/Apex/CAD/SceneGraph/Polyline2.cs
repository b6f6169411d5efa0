/*
 * Polyline geometry whose points are copied into Vertex2D objects at construction, so the caller's
 * array can change freely afterwards.
 */
using System.Collections.Generic;
using System.Linq;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// A chain of line segments through movable vertices, closed back to its start or open.
    /// </summary>
    [System.Serializable]
    public sealed class Polyline2 : Geometry
    {
        private readonly List<Vertex2D> vertices;

        /// <summary>
        /// RenderTarget fills and outlines a closed polyline but only strokes an open one.
        /// </summary>
        public readonly bool IsClosed;

        public Polyline2(Point2D[] points, bool closed)
        {
            vertices = points.Select(p => new Vertex2D(p.X, p.Y)).ToList();
            IsClosed = closed;
        }

        public int VertexCount
        {
            get { return vertices.Count; }
        }

        public Vertex2D GetVertex(int index)
        {
            // Throws for an index outside 0 to VertexCount - 1.
            return vertices[index];
        }

        public override GeometryType GetGeometryType()
        {
            return GeometryType.PolyLine;
        }

        public override IEnumerable<Point2D> GetPoints()
        {
            // A deferred query: each enumeration reads the current positions of the vertices.
            return vertices.Select(v => v.Position);
        }
    }
}
