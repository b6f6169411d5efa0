using Apex.CAD.SceneGraph;

/// <summary>
/// Builds file entities from the scene's CAD entities.
/// </summary>
internal static class GeometryFactory
{
    /// <summary>
    /// A new line entity on the layer of the entity it replaces, if any.
    /// </summary>
    internal static LineSnapshot CreateLine(AxfEntity source)
    {
        LineSnapshot line = new LineSnapshot();
        if (source != null)
        {
            line.Layer = source.Layer;
        }
        return line;
    }

    /// <summary>
    /// A file point at the given position.
    /// </summary>
    internal static AxfVertex CreateVertex(Point2D position)
    {
        return new AxfVertex(position.X, position.Y, 0.0);
    }
}
