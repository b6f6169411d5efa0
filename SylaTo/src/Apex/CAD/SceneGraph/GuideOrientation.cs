namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// The direction of a guide line; None, the default, marks no guide.
    /// </summary>
    public enum GuideOrientation
    {
        None,
        Horizontal,
        Vertical
    }
}
