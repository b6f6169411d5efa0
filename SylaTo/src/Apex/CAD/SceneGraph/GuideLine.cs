namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// A horizontal guide at a Y value or a vertical one at an X value.
    /// </summary>
    public struct GuideLine
    {
        public readonly GuideOrientation Orientation;

        public readonly double Value;

        public GuideLine(GuideOrientation orientation, double value)
        {
            Orientation = orientation;
            Value = value;
        }
    }
}
