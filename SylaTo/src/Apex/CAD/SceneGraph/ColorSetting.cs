using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: the fill colour.
    /// </summary>
    [System.Serializable]
    public sealed class ColorSetting : SceneCommand
    {
        public readonly Color Color;
        public ColorSetting(Color color)
        {
            Color = color;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitFillColor(this);
        }
    }
}
