using System.Collections.Generic;
using Apex.CAD;
using Apex.CAD.SceneGraph;

/// <summary>
/// A line segment between two movable vertices; also the record that a CAD line keeps.
/// </summary>
[System.Serializable]
public sealed class LineDefinition : Geometry, IEntityRecord
{
    private readonly Vertex2D start;

    private readonly Vertex2D end;

    public LineDefinition()
        : this(0d, 0d, 0d, 0d)
    {
    }

    public LineDefinition(double x1, double y1, double x2, double y2)
    {
        start = new Vertex2D(x1, y1);
        end = new Vertex2D(x2, y2);
    }

    /// <summary>
    /// The line from a point along a direction vector.
    /// </summary>
    public LineDefinition(Vertex2D point, CoordinateTransform direction)
        : this(point.X, point.Y, point.X + direction.GetWidth(), point.Y + direction.GetHeight())
    {
    }

    /// <summary>The start vertex.</summary>
    public Vertex2D Start()
    {
        return start;
    }

    /// <summary>The end vertex.</summary>
    public Vertex2D End()
    {
        return end;
    }

    public override GeometryType GetGeometryType()
    {
        return GeometryType.LineSegment;
    }

    public override IEnumerable<Point2D> GetPoints()
    {
        yield return start.Position;
        yield return end.Position;
    }
}
