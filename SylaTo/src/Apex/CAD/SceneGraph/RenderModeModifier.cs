/*
 * Style modifier fixing the marker size in pixels. The private constructor limits it to three
 * presets: 6 for Dots, 12 for ExpandedDots and 4 for LineDots.
 */
namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Sets how large an entity draws its points, in device pixels.
    /// </summary>
    [System.Serializable]
    public sealed class RenderModeModifier : IStyleModifier
    {
        public static readonly RenderModeModifier Dots = new RenderModeModifier(6f);

        public static readonly RenderModeModifier ExpandedDots = new RenderModeModifier(12f);

        public static readonly RenderModeModifier LineDots = new RenderModeModifier(4f);

        public readonly float MarkerSize;

        private RenderModeModifier(float markerSize)
        {
            MarkerSize = markerSize;
        }

        public RenderContext GetCommand() { return new StyleCommand(markerSize: MarkerSize); }
    }
}
