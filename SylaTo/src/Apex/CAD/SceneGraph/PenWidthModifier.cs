namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Sets the outline width of an entity, in 64ths of a device pixel.
    /// </summary>
    [System.Serializable]
    public sealed class PenWidthModifier : IStyleModifier
    {
        public static readonly PenWidthModifier Standard = new PenWidthModifier(64);

        public readonly byte Width;

        private PenWidthModifier(byte width)
        {
            Width = width;
        }

        public static PenWidthModifier Create(byte width) { return new PenWidthModifier(width); }

        public RenderContext GetCommand() { return new OutlineWidthCommand(Width / 64d); }
    }
}
