namespace Apex.UI.Input
{
    /// <summary>
    /// The shape of a hit region.
    /// </summary>
    public enum InputRegionType
    {
        Circle,
        Rectangle,
        LineSegment
    }
}
