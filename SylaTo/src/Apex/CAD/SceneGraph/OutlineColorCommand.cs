using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: the outline colour.
    /// </summary>
    [System.Serializable]
    public sealed class OutlineColorCommand : SceneCommand
    {
        public readonly Color Color;
        public OutlineColorCommand(Color color)
        {
            Color = color;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitOutlineColor(this);
        }
    }
}
