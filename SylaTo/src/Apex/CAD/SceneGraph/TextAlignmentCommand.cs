using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: where a text stands against its position.
    /// </summary>
    [System.Serializable]
    public sealed class TextAlignmentCommand : SceneCommand
    {
        public readonly Alignment Alignment;
        public TextAlignmentCommand(Alignment alignment)
        {
            Alignment = alignment;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitTextAlignment(this);
        }
    }
}
