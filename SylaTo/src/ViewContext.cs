/// <summary>
/// The view that an input or drag event happened in.
/// </summary>
public sealed class ViewContext
{
    internal ViewContext(CanvasView sketchView)
    {
        SketchView = sketchView;
    }

    internal CanvasView SketchView { get; private set; }
}
