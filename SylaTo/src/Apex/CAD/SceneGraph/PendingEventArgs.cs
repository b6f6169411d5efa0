namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// A point about to be used; a handler sets Cancel to say it took care of it.
    /// </summary>
    public sealed class PendingEventArgs : System.EventArgs
    {
        public PendingEventArgs(Vertex2D item)
        {
            Item = item;
        }

        public Vertex2D Item { get; private set; }

        public bool Cancel { get; set; }
    }
}
