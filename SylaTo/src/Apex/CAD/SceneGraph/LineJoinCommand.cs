using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: how line segments join.
    /// </summary>
    [System.Serializable]
    public sealed class LineJoinCommand : SceneCommand
    {
        public readonly LineJoin Value;
        public LineJoinCommand(LineJoin value)
        {
            Value = value;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitLineJoin(this);
        }
    }
}
