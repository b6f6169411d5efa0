using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: the miter limit of line joins.
    /// </summary>
    [System.Serializable]
    public sealed class MiterLimitCommand : SceneCommand
    {
        public readonly float Value;
        public MiterLimitCommand(float value)
        {
            Value = value;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitMiterLimit(this);
        }
    }
}
