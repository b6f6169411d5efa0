namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Sets the line width of an entity in the units of a space; Fixed is one device pixel.
    /// </summary>
    [System.Serializable]
    public sealed class PenScaleModifier : IStyleModifier
    {
        public static readonly PenScaleModifier Fixed = new PenScaleModifier(1d, Space.Device);

        public readonly double Scale;

        public readonly Space Space;

        public PenScaleModifier(double scale)
            : this(scale, Space.Local)
        {
        }

        public PenScaleModifier(double scale, Space space)
        {
            Scale = scale;
            Space = space;
        }

        public RenderContext GetCommand() { return new LineWidthCommand(Scale, Space); }
    }
}
