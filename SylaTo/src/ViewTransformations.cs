/// <summary>
/// The drawing coordinates of the canvas's edges.
/// </summary>
internal sealed class ViewTransformations
{
    private readonly DrawingView view;

    public ViewTransformations(DrawingView view)
    {
        this.view = view;
    }

    public void GetAxisPositions(out double left, out double top, out double right, out double bottom)
    {
        view.Target.GetViewBox(out left, out top, out right, out bottom);
    }
}
