namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// How carefully the renderer draws.
    /// </summary>
    public enum RenderQuality
    {
        Normal,
        Draft,
        High
    }
}
