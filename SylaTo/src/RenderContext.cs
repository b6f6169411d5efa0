using System.Collections;

/// <summary>
/// A node of the scene graph: it takes a visitor and enumerates what it holds.
/// </summary>
[System.Serializable]
public abstract class RenderContext : IEnumerable
{
    public abstract void Accept(SceneVisitor visitor);

    public abstract IEnumerator GetEnumerator();
}
