namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// A point to align to, with a priority over plain points (80) and the direction of the
    /// dimension it belongs to.
    /// </summary>
    [System.Serializable]
    public sealed class AlignmentAnchor : Vertex2D
    {
        public AlignmentAnchor(double x, double y, int priority, DimensionOrientation orientation, CoordinateTransform lineDirection)
            : base(x, y)
        {
            Priority = priority;
            Orientation = orientation;
            LineDirection = lineDirection;
        }

        public int Priority { get; private set; }

        public DimensionOrientation Orientation { get; private set; }

        public CoordinateTransform LineDirection { get; private set; }
    }
}
