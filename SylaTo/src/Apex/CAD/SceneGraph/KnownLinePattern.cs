namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// The line patterns the renderer knows.
    /// </summary>
    public enum KnownLinePattern
    {
        Continuous,
        Dashed,
        Dotted
    }
}
