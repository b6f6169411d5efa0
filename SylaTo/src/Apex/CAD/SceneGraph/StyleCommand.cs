using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: line pattern, visibility and marker size; unset parts stay as they are.
    /// </summary>
    [System.Serializable]
    public sealed class StyleCommand : SceneCommand
    {
        public readonly DashStyle? Dash;

        public readonly bool? Visible;

        public readonly float? MarkerSize;

        public StyleCommand(DashStyle? dash = null, bool? visible = null, float? markerSize = null)
        {
            Dash = dash;
            Visible = visible;
            MarkerSize = markerSize;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitStyle(this);
        }
    }
}
