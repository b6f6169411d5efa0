using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: an offset of the drawing in points.
    /// </summary>
    [System.Serializable]
    public sealed class PanCommand : SceneCommand
    {
        public readonly float X;

        public readonly float Y;

        public PanCommand(float x, float y)
        {
            X = x;
            Y = y;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitPan(this);
        }
    }
}
