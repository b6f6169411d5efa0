/*
 * A text item whose text and position only the constructor sets, while its height starts at 1 and
 * can be changed. GetPoints yields the position alone, so a scene query measures a label by that
 * one point.
 */
using System.Collections.Generic;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// A text at a position; its height scales the renderer's font size.
    /// </summary>
    [System.Serializable]
    public sealed class TextLabel : GraphicItem
    {
        public readonly string Text;

        public readonly Point2D Position;

        private float height = 1f;

        public TextLabel(string text, double x, double y)
        {
            Text = text;
            Position = new Point2D(x, y);
        }

        public float GetHeight()
        {
            return height;
        }

        public void SetHeight(float value)
        {
            height = value;
        }

        public override IEnumerable<Point2D> GetPoints()
        {
            yield return Position;
        }
    }
}
