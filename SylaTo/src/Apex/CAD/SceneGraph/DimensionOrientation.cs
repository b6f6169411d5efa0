namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// The direction a dimension measures in.
    /// </summary>
    public enum DimensionOrientation
    {
        Both,
        Horizontal,
        Vertical
    }
}
