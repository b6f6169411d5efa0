/// <summary>
/// The drawing a canvas shows, with its transformations.
/// </summary>
internal sealed class CanvasDrawing
{
    public CanvasDrawing(DrawingView view)
    {
        Transformations = new ViewTransformations(view);
    }

    public ViewTransformations Transformations { get; private set; }
}
