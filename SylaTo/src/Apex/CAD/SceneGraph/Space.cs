namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// The coordinate spaces that index the view's transform table.
    /// </summary>
    public enum Space
    {
        Local = 0,
        Eye = 1,
        World = 2,
        Device = 3
    }
}
