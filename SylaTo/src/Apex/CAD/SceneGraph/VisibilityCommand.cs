using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: the fill's opacity; 0 hides the fill.
    /// </summary>
    [System.Serializable]
    public sealed class VisibilityCommand : SceneCommand
    {
        public readonly byte Value;

        public bool IsHidden()
        {
            return Value == 0;
        }

        public VisibilityCommand(byte value)
        {
            Value = value;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitVisibility(this);
        }
    }
}
