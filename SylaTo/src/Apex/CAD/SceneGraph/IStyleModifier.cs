namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// A style setting of an entity that turns into a render command.
    /// </summary>
    public interface IStyleModifier
    {
        RenderContext GetCommand();
    }
}
