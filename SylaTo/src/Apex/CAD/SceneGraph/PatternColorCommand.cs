using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: the colour of fill patterns.
    /// </summary>
    [System.Serializable]
    public sealed class PatternColorCommand : SceneCommand
    {
        public readonly Color Color;
        public PatternColorCommand(Color color)
        {
            Color = color;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitPatternColor(this);
        }
    }
}
