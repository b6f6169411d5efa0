using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: the outline width in device pixels.
    /// </summary>
    [System.Serializable]
    public sealed class OutlineWidthCommand : SceneCommand
    {
        private readonly double value;

        public double GetValue()
        {
            return value;
        }

        public OutlineWidthCommand(double value)
        {
            this.value = value;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitOutlineWidth(this);
        }
    }
}
