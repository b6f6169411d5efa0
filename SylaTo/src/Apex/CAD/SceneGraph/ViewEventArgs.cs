namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// What changed in a view.
    /// </summary>
    public sealed class ViewEventArgs : System.EventArgs
    {
        public readonly ViewChangeFlags Flags;

        public ViewEventArgs(ViewChangeFlags flags)
        {
            Flags = flags;
        }
    }
}
