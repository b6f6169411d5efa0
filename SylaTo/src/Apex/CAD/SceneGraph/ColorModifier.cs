/*
 * Style modifier holding a colour, which GetCommand turns into a new ColorCommand on each call.
 * The private constructor leaves Create and the two presets as the only ways to make one.
 */
using System.Drawing;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Sets the drawing colour of an entity.
    /// </summary>
    [System.Serializable]
    public sealed class ColorModifier : IStyleModifier
    {
        public readonly Color Color;

        private ColorModifier(Color color)
        {
            Color = color;
        }

        public static ColorModifier Create(Color color) { return new ColorModifier(color); }

        /// <summary>
        /// Borrows the colour from ColorCommand, so both presets stay in step.
        /// </summary>
        public static ColorModifier Normal() { return Create(ColorCommand.Normal().Color); }

        public static ColorModifier Alternate() { return Create(ColorCommand.Alternate().Color); }

        public RenderContext GetCommand() { return new ColorCommand(Color); }
    }
}
