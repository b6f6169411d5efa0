namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// The order in which an entity's children are drawn.
    /// </summary>
    public enum ChildGraphSortOrder
    {
        Unsorted,
        ByLayer
    }
}
