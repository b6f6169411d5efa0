/*
 * A changeable list of vertices that acts as one item. GetPoints and GetDrawnItems return lazy
 * queries over the live list, so they reflect vertices added or cleared before enumeration.
 * Changing the list while one of them, or the group's own enumerator, is running throws
 * InvalidOperationException.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// A set of vertices drawn as markers.
    /// </summary>
    [System.Serializable]
    public sealed class VertexGroup : GraphicItem, IEnumerable<Vertex2D>
    {
        private readonly List<Vertex2D> vertices = new List<Vertex2D>();

        public void Add(Vertex2D vertex)
        {
            vertices.Add(vertex);
        }

        public void Clear()
        {
            vertices.Clear();
        }

        public bool IsEmpty()
        {
            return vertices.Count == 0;
        }

        public override IEnumerable<Point2D> GetPoints()
        {
            return vertices.Select(v => v.Position);
        }

        public override IEnumerable<GraphicItem> GetDrawnItems()
        {
            // Each vertex contributes its own drawn items, which is one marker apiece.
            return vertices.SelectMany(v => v.GetDrawnItems());
        }

        public IEnumerator<Vertex2D> GetEnumerator()
        {
            return vertices.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return vertices.GetEnumerator();
        }
    }
}
