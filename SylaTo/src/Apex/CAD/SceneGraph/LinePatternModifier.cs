/*
 * Style modifier that turns a known line pattern into a dash setting for the renderer.
 */
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Sets the line pattern of an entity.
    /// </summary>
    [System.Serializable]
    public sealed class LinePatternModifier : IStyleModifier
    {
        public readonly KnownLinePattern Pattern;

        private LinePatternModifier(KnownLinePattern pattern)
        {
            Pattern = pattern;
        }

        public static LinePatternModifier Create(KnownLinePattern pattern) { return new LinePatternModifier(pattern); }

        public RenderContext GetCommand()
        {
            // Dashed maps to Dash, Dotted to Dot, and any other pattern to Solid; only the dash
            // argument is passed to StyleCommand.
            return new StyleCommand(dash: Pattern == KnownLinePattern.Dashed ? DashStyle.Dash : Pattern == KnownLinePattern.Dotted ? DashStyle.Dot : DashStyle.Solid);
        }
    }
}
