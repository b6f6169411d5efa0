/*
 * A point item with public, changeable coordinates. Position builds a new Point2D on every read,
 * and GetDrawnItems builds a new marker there on every call, so both follow later changes to X and
 * Y.
 */
using System.Collections.Generic;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// A movable point of the scene; drawn as a marker.
    /// </summary>
    [System.Serializable]
    public class Vertex2D : GraphicItem
    {
        public double X;

        public double Y;

        public Vertex2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public Point2D Position
        {
            get { return new Point2D(X, Y); }
        }

        public override IEnumerable<Point2D> GetPoints()
        {
            yield return Position;
        }

        public override IEnumerable<GraphicItem> GetDrawnItems()
        {
            yield return new Marker(Position);
        }
    }
}
