using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: the reference point of symbols.
    /// </summary>
    [System.Serializable]
    public sealed class ReferenceAlignmentCommand : SceneCommand
    {
        public readonly Alignment Alignment;
        public ReferenceAlignmentCommand(Alignment alignment)
        {
            Alignment = alignment;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitReferenceAlignment(this);
        }
    }
}
