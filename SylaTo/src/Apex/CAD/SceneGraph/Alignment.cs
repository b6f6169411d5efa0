namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Where a text or symbol stands against its position.
    /// </summary>
    public enum Alignment
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
