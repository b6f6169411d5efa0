using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Apex.CAD;
using Apex.CAD.SceneGraph;
using Apex.UI.Input;

/// <summary>
/// The sketch canvas: a control that draws the tool host's scene through a DrawingView, fits the
/// open page, zooms with the mouse wheel, follows resizes, and hands mouse input to the input
/// processing and drags to the drop handler.
/// </summary>
internal sealed class CanvasView : Control
{
    private sealed class PixelMapping : ViewDecorator
    {
        private readonly DrawingView view;

        public PixelMapping(DrawingView view)
            : base(null)
        {
            this.view = view;
        }

        public override Point2D ToDeviceCoords(Point2D client)
        {
            return view.Transform(Space.Eye, Space.Device, client);
        }
    }

    private readonly ToolHost host;

    private readonly DrawingView view;

    private readonly PixelMapping pixels;

    private ViewDecorator mapping;

    public CanvasView(ToolHost host)
    {
        this.host = host;
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        view = new DrawingView(new RenderTarget(new Rectangle(0, 0, 800, 600), new SizeF(96f, 96f)));
        view.ViewChanged += OnViewChanged;
        mapping = pixels = new PixelMapping(view);
        DrawingEntity = new CanvasDrawing(view);
        DropTarget = new DragDropHandler(host);
        AllowDrop = true;
        Size = new Size(800, 600);
    }

    public DrawingView Drawing
    {
        get { return view; }
    }

    public CanvasDrawing DrawingEntity { get; private set; }

    public IDragDropTarget DropTarget { get; private set; }

    public Control MainControl
    {
        get { return this; }
    }

    public event EventHandler ZoomChanged;

    /// <summary>
    /// Pixels per drawing unit.
    /// </summary>
    public float ZoomLevel
    {
        get { return (float)(view.DeviceRectangle.Width / view.ViewSize.GetWidth()); }
    }

    public float HorizontalUnitInPixels
    {
        get { return ZoomLevel; }
    }

    /// <summary>
    /// The drawing point under a client pixel, through the installed decorators.
    /// </summary>
    public Point2D ToDeviceCoords(Point2D client)
    {
        return mapping.ToDeviceCoords(client);
    }

    public Point ToClient(Point2D point)
    {
        Point2D client = view.Transform(Space.Device, Space.Eye, point);
        return new Point((int)Math.Round(client.X), (int)Math.Round(client.Y));
    }

    public void Decorate(ViewDecorator decorator)
    {
        decorator.InstanceBeingDecorated = mapping;
        mapping = decorator;
    }

    public void RemoveDecorators()
    {
        mapping = pixels;
    }

    /// <summary>
    /// Takes the page's scale, the ratio of the real size to the printed size, for the drawing
    /// units per printed inch, and its print size as the print area, centred on the drawing; then
    /// shows the page at its saved zoom and centre, or, when it has no saved zoom, fits the
    /// drawing, or the print area when the page is empty.
    /// </summary>
    public void FitPage()
    {
        SketchPage2 page = host.Page.Source;
        if (page.Scale > 0d)
        {
            view.UnitsPerWidth = (float)(page.Scale * SylaTo.SketchLength.PerInch(host.Document.GetUnits()));
        }
        double minX, minY, maxX, maxY;
        view.GetExtents(host.Scene, out minX, out minY, out maxX, out maxY);
        if (page.PrintWidth > 0d && page.PrintHeight > 0d)
        {
            view.WorldSize = new CoordinateTransform(page.PrintWidth, page.PrintHeight);
            CoordinateTransform half = view.WorldSize.Multiply(view.UnitsPerWidth * 0.5);
            Point2D middle = double.IsPositiveInfinity(minX) ? new Point2D(half.GetWidth(), half.GetHeight()) : new Point2D((minX + maxX) / 2d, (minY + maxY) / 2d);
            view.WorldOrigin = middle.Offset(CoordinateTransform.Negate(half));
            if (double.IsPositiveInfinity(minX))
            {
                Box2D box = view.WorldBox();
                minX = box.GetMinX();
                minY = box.GetMinY();
                maxX = box.GetMaxX();
                maxY = box.GetMaxY();
            }
        }
        if (float.IsNaN(page.ViewZoom))
        {
            view.FitTo(minX, minY, maxX, maxY, ViewChangeFlags.Pan | ViewChangeFlags.AdjustZoom, 0.1f);
        }
        else
        {
            view.ZoomFactor = page.ViewZoom;
            if (!double.IsNaN(page.ViewCenter.X))
            {
                // ViewCenter is the view box's lower left corner; the page keeps its middle.
                view.ViewCenter = new Point2D(page.ViewCenter.X, page.ViewCenter.Y).Offset(CoordinateTransform.Scale(-0.5, view.ViewSize));
            }
        }
        UpdateZoomArea();
        Invalidate();
    }

    /// <summary>
    /// Stores the view's zoom and centre in the open page, which opens at them again.
    /// </summary>
    public void StoreView()
    {
        Point2D middle = view.ViewCenter.Offset(CoordinateTransform.Scale(0.5, view.ViewSize));
        host.Page.Source.ViewZoom = view.ZoomFactor;
        host.Page.Source.ViewCenter = new SketchPoint(middle.X, middle.Y);
    }

    private void OnViewChanged(object sender, ViewEventArgs e)
    {
        UpdateZoomArea();
        if ((e.Flags & (ViewChangeFlags.AdjustZoom | ViewChangeFlags.UnitsIncreased | ViewChangeFlags.UnitsDecreased)) != 0)
        {
            ZoomChanged?.Invoke(this, EventArgs.Empty);
        }
        Invalidate();
    }

    /// <summary>
    /// Tells the tools the zoom, the visible part in zoomed units and how client pixels map to
    /// them.
    /// </summary>
    private void UpdateZoomArea()
    {
        double left, top, right, bottom;
        view.Target.GetViewBox(out left, out top, out right, out bottom);
        double zoom = ZoomLevel;
        host.Input.InputController.WorldToDevice = new Matrix(1f, 0f, 0f, -1f, (float)(left * zoom + 0.5), (float)(top * zoom - 0.5));
        host.ZoomArea.Update(zoom, new RectangleF((float)(left * zoom), (float)(bottom * zoom), (float)((right - left) * zoom), (float)((top - bottom) * zoom)));
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        view.Render(host.Scene, view.BackColor, e.Graphics);
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        if (view != null && ClientSize.Width > 0 && ClientSize.Height > 0)
        {
            view.DeviceRectangle = ClientRectangle;
            UpdateZoomArea();
        }
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
        base.OnMouseWheel(e);
        view.ZoomFactor = e.Delta > 0 ? view.ZoomFactor * 1.25f : view.ZoomFactor / 1.25f;
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        host.Input.MouseMove(e.Location);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        Focus();
        host.Input.MouseDown(e.Location);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        host.Input.MouseUp(e.Location);
    }

    protected override void OnDragEnter(DragEventArgs e)
    {
        DropTarget.HandleDragEnter(new ViewContext(this), e);
    }

    protected override void OnDragOver(DragEventArgs e)
    {
        DropTarget.HandleDragOver(new ViewContext(this), e);
    }

    protected override void OnDragLeave(EventArgs e)
    {
        DropTarget.HandleDragLeave(new ViewContext(this), e);
    }

    protected override void OnDragDrop(DragEventArgs e)
    {
        DropTarget.HandleDrop(new ViewContext(this), e);
    }
}
