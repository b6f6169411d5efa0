using System.Collections.Generic;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// A dot at a position, sized in device pixels by the renderer.
    /// </summary>
    [System.Serializable]
    public sealed class Marker : GraphicItem
    {
        public readonly Point2D Position;

        public Marker(Point2D position)
        {
            Position = position;
        }

        public override IEnumerable<Point2D> GetPoints()
        {
            yield return Position;
        }
    }
}
