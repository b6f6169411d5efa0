using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: the outline's opacity.
    /// </summary>
    [System.Serializable]
    public sealed class OutlineAlphaCommand : SceneCommand
    {
        public readonly byte Value;
        public OutlineAlphaCommand(byte value)
        {
            Value = value;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitOutlineAlpha(this);
        }
    }
}
