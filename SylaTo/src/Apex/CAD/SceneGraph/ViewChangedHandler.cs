namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Handles a view's ViewChanged event.
    /// </summary>
    public delegate void ViewChangedHandler(object sender, ViewEventArgs e);
}
