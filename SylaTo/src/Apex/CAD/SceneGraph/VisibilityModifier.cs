namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Hides an entity and its children.
    /// </summary>
    [System.Serializable]
    public sealed class VisibilityModifier : IStyleModifier
    {
        public static readonly VisibilityModifier Hidden = new VisibilityModifier();

        private VisibilityModifier()
        {
        }

        public RenderContext GetCommand() { return new StyleCommand(visible: false); }
    }
}
