using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: the cap at the end of lines.
    /// </summary>
    [System.Serializable]
    public sealed class EndCapCommand : SceneCommand
    {
        public readonly LineCap Cap;
        public EndCapCommand(LineCap cap)
        {
            Cap = cap;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitEndCap(this);
        }
    }
}
