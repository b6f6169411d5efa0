using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: the space that the entity's items are given in.
    /// </summary>
    [System.Serializable]
    public sealed class SpaceCommand : SceneCommand
    {
        public readonly Space Space;
        public SpaceCommand(Space space)
        {
            Space = space;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitSpace(this);
        }
    }
}
