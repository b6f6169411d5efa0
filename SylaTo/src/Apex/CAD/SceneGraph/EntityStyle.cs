namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Style settings that a new entity context starts with.
    /// </summary>
    [System.Serializable]
    public sealed class EntityStyle : ModifierList
    {
    }
}
