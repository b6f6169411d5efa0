namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Render command that locks the state a command of type T sets for the entities below it.
    /// </summary>
    [System.Serializable]
    public sealed class ScopeCommand<T> : SceneCommand
    {
        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitScope(this);
        }
    }
}
