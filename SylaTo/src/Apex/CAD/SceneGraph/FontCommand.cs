/*
 * Carries a text font as a scene command: family, size, style and the GraphicsUnit the size is
 * measured in, all fixed at construction. Accept dispatches to the visitor's VisitFont.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command of a scene: the font of texts.
    /// </summary>
    [System.Serializable]
    public sealed class FontCommand : SceneCommand
    {
        private readonly string family;

        private readonly double size;

        private readonly FontStyle style;

        /// <summary>
        /// The size only has meaning together with this unit; for example, 12 with Point and 12
        /// with Pixel give different heights.
        /// </summary>
        public readonly GraphicsUnit Unit;

        public string GetFamily()
        {
            return family;
        }

        public double GetSize()
        {
            return size;
        }

        public FontStyle GetStyle()
        {
            return style;
        }

        public FontCommand(string family, double size, GraphicsUnit unit, FontStyle style)
        {
            this.family = family;
            this.size = size;
            Unit = unit;
            this.style = style;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitFont(this);
        }
    }
}
