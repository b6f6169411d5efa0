namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Whether the renderer draws a highlight over the items it draws.
    /// </summary>
    public enum HighlightMode
    {
        None,
        Selected
    }
}
