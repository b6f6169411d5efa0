using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: the space that sizes of symbols follow.
    /// </summary>
    [System.Serializable]
    public sealed class TransformModeCommand : SceneCommand
    {
        private readonly Space mode;

        public static Space GetMode(TransformModeCommand command)
        {
            return command.mode;
        }

        public TransformModeCommand(Space mode)
        {
            this.mode = mode;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitTransformMode(this);
        }
    }
}
