/*
 * Carries a drawing opacity from 0 to 255 as a scene command; Accept passes it to the visitor's
 * VisitAlpha, and Create is the same as calling the constructor.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: the drawing opacity.
    /// </summary>
    [System.Serializable]
    public sealed class AlphaCommand : SceneCommand
    {
        public readonly byte Alpha;

        public static AlphaCommand Create(byte alpha)
        {
            return new AlphaCommand(alpha);
        }

        public AlphaCommand(byte alpha)
        {
            Alpha = alpha;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitAlpha(this);
        }
    }
}
