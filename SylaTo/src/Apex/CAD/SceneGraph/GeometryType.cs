namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// The kinds of geometry the renderer draws.
    /// </summary>
    public enum GeometryType
    {
        LineSegment,
        PolyLine,
        Arc
    }
}
