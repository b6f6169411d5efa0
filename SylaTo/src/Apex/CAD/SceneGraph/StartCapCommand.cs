using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: the cap at the start of lines.
    /// </summary>
    [System.Serializable]
    public sealed class StartCapCommand : SceneCommand
    {
        public readonly LineCap Cap;
        public StartCapCommand(LineCap cap)
        {
            Cap = cap;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitStartCap(this);
        }
    }
}
