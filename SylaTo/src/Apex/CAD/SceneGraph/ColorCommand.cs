/*
 * Carries one drawing colour as a scene command, dispatched to the visitor's VisitColor. Normal
 * gives royal blue and Alternate orange red, and ColorModifier takes its two presets from these.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: the drawing colour.
    /// </summary>
    [System.Serializable]
    public sealed class ColorCommand : SceneCommand
    {
        public readonly Color Color;

        public static ColorCommand Normal()
        {
            return new ColorCommand(Color.RoyalBlue);
        }

        public static ColorCommand Alternate()
        {
            return new ColorCommand(Color.OrangeRed);
        }

        public ColorCommand(Color color)
        {
            Color = color;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitColor(this);
        }
    }
}
