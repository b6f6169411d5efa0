using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: the line width, in the units of a space.
    /// </summary>
    [System.Serializable]
    public sealed class LineWidthCommand : SceneCommand
    {
        public readonly double Value;

        private readonly Space space;

        public Space GetSpace()
        {
            return space;
        }

        public LineWidthCommand(double value, Space space)
        {
            Value = value;
            this.space = space;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitLineWidth(this);
        }
    }
}
