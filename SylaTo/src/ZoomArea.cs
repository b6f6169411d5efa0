using System;
using System.Drawing;

/// <summary>
/// The canvas's zoom, in pixels per drawing unit, and the part of the drawing on screen in
/// zoomed units, for the tools that keep hit regions in those units.
/// </summary>
internal sealed class ZoomArea
{
    public double Zoom { get; private set; } = 1d;

    public RectangleF HomeView { get; private set; }

    public event EventHandler TransformationChanged;

    internal void Update(double zoom, RectangleF homeView)
    {
        Zoom = zoom;
        HomeView = homeView;
        TransformationChanged?.Invoke(this, EventArgs.Empty);
    }
}
