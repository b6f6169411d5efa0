/*
 * Keeps the view state of a 2D drawing surface: device rectangle, view box, units per width and
 * zoom. It turns these into cached coordinate transforms and uses them to paint a scene, a
 * background and a print-area overlay onto a RenderTarget. ViewShow is the one place that
 * recomputes scale, grid step and view box, and the UnitsPerWidth, ZoomFactor, DeviceRectangle and
 * SnapEnabled setters all go through it. Nested SceneVisitor subclasses walk a RenderContext.
 * GraphicsRenderer draws the items, while BoundsCalculator collects their extents for FitTo. Both
 * push transforms on the shared target and call RefreshDisplayTransform so that the cached Local
 * transforms match the current transform stack.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Apex.CAD;
using Apex.CAD.SceneGraph;

/// <summary>
/// All state lives in this one instance and its RenderTarget: the lazily created renderer, bounds
/// calculator and query tool all read and change the same target and transform cache, so they are
/// not meant to run at the same time.
/// </summary>
[ComVisible(true)]
public sealed class DrawingView
{
    public const int ModeFirst = 1;
    public const int ModeSecond = 2;
    public const int ModeThird = 3;
    public const byte DefaultAlpha = 192;

    /// <summary>
    /// Shared by every DrawingView as the diagonal entry of its transform cache, so GetTransform
    /// called with two equal spaces returns this one instance.
    /// </summary>
    private static readonly Transform2D IdentityTransform = new Transform2D();

    public static readonly Color defaultBackground = Color.FromArgb(206, 207, 247);

    private float panX;
    /// <summary>
    /// Starts at float.MaxValue, as does scaledPanY, until SetPan is called.
    /// </summary>
    private float panY = float.MaxValue;
    private float scaledPanX;
    private float scaledPanY = float.MaxValue;
    private Image image;
    private readonly Box2D imageBounds = new Box2D();
    /// <summary>
    /// Set to DefaultAlpha by the constructor. DrawBackground treats 255 as "no image layer" and
    /// skips drawing the image in that case.
    /// </summary>
    private byte imageAlpha;
    private Angle imageRotation;
    private CoordinateTransform imageScale;
    private float gridStepScale = 1f;
    private readonly RenderTarget target;
    /// <summary>
    /// Middle of the current view box in view units. ViewShow keeps it fixed while the view is
    /// resized, and the ViewCenter setter recomputes it.
    /// </summary>
    private Point2D centerPoint;
    /// <summary>
    /// Width and height of the view box in view units. ViewShow recomputes it from scale and pixel
    /// size, e.g. scale 800 over an 800-pixel-wide device gives 1 unit per pixel.
    /// </summary>
    private CoordinateTransform viewSize;
    private float unitsPerWidth;
    private float zoomFactor;

    private Color backColor = defaultBackground;

    private Color foreColor = DefaultForeColor;

    private bool useColorMap;

    public string printableAreaLabel = "PRINTABLE AREA";

    public Color printAreaColor = Color.Silver;

    /// <summary>
    /// Stays NaN from construction until ViewShow runs with snapping on. It is forced to 1 when
    /// snapping is turned off.
    /// </summary>
    private double logScaleFactor;

    /// <summary>
    /// When not null, Render draws this source in place of the scene, and GetExtents measures it in
    /// place of the scene.
    /// </summary>
    private ImageSource imageSource;
    private Point2D imageSourceOrigin;

    /// <summary>
    /// Cache of transforms indexed by the integer values of the origin and destination Space. A
    /// null entry means "not computed yet". GetTransform fills entries lazily, and
    /// RefreshTransforms and RefreshDisplayTransform clear the compositions that depend on changed
    /// entries.
    /// </summary>
    private readonly Transform2D[,] transforms = new Transform2D[4, 4];

    private bool snapEnabled;

    /// <summary>
    /// Equals units / zoom, or units / (zoom * LogScaleFactor) when snapping. It scales pan offsets
    /// and point-sized fonts.
    /// </summary>
    private double dpiScale;
    private GraphicsRenderer renderer;
    private BoundsCalculator boundsCalculator;

    private SceneQueryTool queryTool;
    private Point2D worldOrigin;
    private CoordinateTransform worldSize;

    public DrawingView(RenderTarget renderTarget)
    {
        target = renderTarget;
        Rectangle deviceRectangle = renderTarget.GetDeviceRectangle();
        // The half-pixel offsets put the view box edges on pixel borders, so pixel centres land on
        // whole coordinates and y grows upward (top is Height - 0.5, bottom is -0.5).
        renderTarget.SetViewBox(-0.5, deviceRectangle.Height - 0.5, deviceRectangle.Width - 0.5, -0.5);
        unitsPerWidth = renderTarget.GetDeviceSize().Width;
        target.UnitsPerWidth = unitsPerWidth;
        zoomFactor = 1f;
        this.LogScaleFactor = double.NaN;
        snapEnabled = true;
        // With zoomFactor 1 this starts dpiScale equal to the device width, so the first ViewShow
        // sees no scale change unless units or zoom differ.
        dpiScale = unitsPerWidth / zoomFactor;
        viewSize = new CoordinateTransform(deviceRectangle.Width, deviceRectangle.Height);
        // Matches the view box set above: for an 800x600 device the middle is (399.5, 299.5).
        centerPoint = new Point2D(deviceRectangle.Width * 0.5 - 0.5, deviceRectangle.Height * 0.5 - 0.5);

        // The diagonal must hold identities and the two eye/device slots must be allocated before
        // RefreshTransforms, because RefreshTransforms writes into [3,1] and [1,3] in place and
        // never creates them.
        for (int index = 0; index < 4; index++)
        {
            transforms[index, index] = IdentityTransform;
        }
        // The display transform from the target is cached at [1,0]. RefreshDisplayTransform
        // replaces it whenever the target's transform stack changes.
        transforms[1, 0] = target.GetDisplayTransform();
        transforms[3, 1] = new Transform2D();
        transforms[1, 3] = new Transform2D();
        this.RefreshTransforms();
        // Sets the image defaults after the transforms, so a new view draws any later image at
        // alpha 192, unscaled and unrotated.
        this.ImageAlpha = DefaultAlpha;
        this.ImageScale = new CoordinateTransform(1d, 1d);
        this.ImageRotation = Angle.Zero;
    }

    public event ViewChangedHandler ViewChanged;

    public RenderTarget Target
    {
        get { return target; }
    }

    public CoordinateTransform DeviceSize
    {
        get
        {
            SizeF size = target.GetDeviceSize();
            return new CoordinateTransform(size.Width, size.Height);
        }
    }

    public double DpiScale
    {
        get { return dpiScale; }
    }

    public Point2D ViewCenter
    {
        // The getter asks the target, while the setter below builds a box of the current ViewSize
        // whose left and bottom are the given point.
        get { return target.GetViewCenter(); }
        set
        {
            // Skipping equal values avoids a redundant SetViewBox, transform refresh and Pan
            // event.
            if (Point2D.AreEqual(value, this.ViewCenter))
            {
                return;
            }
            double left = value.GetX();
            double bottom = value.GetY();
            double right = left + viewSize.GetWidth();
            double top = bottom + viewSize.GetHeight();
            target.SetViewBox(left, top, right, bottom);
            // The stored centre becomes the middle of the new box, e.g. left 10, bottom 20 with
            // size 100x50 gives (60, 45).
            centerPoint = new Point2D(left, bottom).Offset(CoordinateTransform.Scale(0.5, viewSize));
            this.RefreshTransforms();
            // Only Pan is reported, because the size of the view box is unchanged.
            ViewChanged?.Invoke(this, new ViewEventArgs(ViewChangeFlags.Pan));
        }
    }

    public CoordinateTransform ViewSize
    {
        get { return viewSize; }
    }

    public float ScaledPanX
    {
        get { return this.scaledPanX; }
        private set { this.scaledPanX = value; }
    }

    public float ScaledPanY
    {
        get { return this.scaledPanY; }
        private set { this.scaledPanY = value; }
    }

    /// <summary>
    /// Stores the pan, forwards it to the target and recomputes the scaled copies, which depend on
    /// DpiScale. ViewShow calls RefreshScaledPan again whenever DpiScale changes.
    /// </summary>
    public void SetPan(float x, float y)
    {
        this.panX = x;
        this.panY = y;
        this.Target.SetPan(x, y);
        this.RefreshScaledPan();
    }

    private void RefreshScaledPan()
    {
        // Worked example: panX 72 with DpiScale 800 gives 72 * 0.013888889 * 800, about 800.
        this.ScaledPanX = (float)(this.panX * 0.013888889f * this.DpiScale);
        this.ScaledPanY = (float)(this.panY * 0.013888889f * this.DpiScale);
    }

    public bool HasImage
    {
        get { return image != null; }
    }

    public Image Image
    {
        // Returns a clone, so the caller owns and must dispose the returned copy. The view keeps
        // its own instance.
        get { return image == null ? null : (Image)image.Clone(); }
        set
        {
            // Assigning the same instance returns early, so an image is never disposed while it is
            // still the current one.
            if (value == image)
            {
                return;
            }
            // The view owns the assigned image and disposes the old one on replacement, so callers
            // must not keep using an image after replacing it.
            if (image != null)
            {
                image.Dispose();
                image = null;
            }
            image = value;
            this.RefreshImageExtents();
        }
    }

    private void RefreshImageExtents()
    {
        if (image != null)
        {
            // Pixel size divided by resolution, times UnitsPerWidth. For example, a 300-pixel-wide
            // image at 150 dpi with UnitsPerWidth 100 is 200 units wide.
            float imageWidth = image.Width / image.HorizontalResolution * this.UnitsPerWidth;
            float imageHeight = image.Height / image.VerticalResolution * this.UnitsPerWidth;
            imageBounds.SetSize(new CoordinateTransform(imageWidth, imageHeight));
            return;
        }
        // Clearing the image collapses the bounds to an empty size and keeps the origin.
        imageBounds.SetSize(CoordinateTransform.Empty);
    }

    /// <summary>
    /// Despite the name, this gets and sets only the origin point of the image box. The size comes
    /// from RefreshImageExtents.
    /// </summary>
    public Point2D ImageBounds
    {
        get { return imageBounds.GetOrigin(); }
        set { imageBounds.SetOrigin(value); }
    }

    public Box2D ImageBoundsBox
    {
        get { return imageBounds; }
    }

    public byte ImageAlpha
    {
        get { return imageAlpha; }
        set { imageAlpha = value; }
    }

    public Angle ImageRotation
    {
        get { return imageRotation; }
        set { imageRotation = value; }
    }

    public CoordinateTransform ImageScale
    {
        get { return imageScale; }
        set { imageScale = value; }
    }

    private void DrawBackgroundImage()
    {
        if (image == null)
        {
            return;
        }
        // The push is paired with the PopTransform(1) below, so the image transform does not leak
        // into the grid or the scene.
        target.PushTransform();
        target.ApplyTransform(this.ImageScale.AsScale(), this.ImageRotation, CoordinateTransform.FromPoint(this.ImageBounds));
        // The translation by the negated image origin undoes the one above, so only the scale and
        // rotation, taken about the image origin, stay applied.
        target.ApplyTransform(CoordinateTransform.One, Angle.Zero, CoordinateTransform.Negate(CoordinateTransform.FromPoint(this.ImageBounds)));
        target.DrawImage(image, imageBounds);
        target.PopTransform(1);
    }

    public float GridStepScale
    {
        get { return gridStepScale; }
        set { gridStepScale = value; }
    }

    public Color BackColor
    {
        get { return backColor; }
        set { backColor = value; }
    }

    public Color ForeColor
    {
        get { return foreColor; }
        set { foreColor = value; }
    }

    public static Color DefaultForeColor
    {
        get { return Color.FromArgb(189, 195, 189); }
    }

    public bool UseColorMap
    {
        get { return useColorMap; }
        set { useColorMap = value; }
    }

    public Point2D WorldOrigin
    {
        get { return this.worldOrigin; }
        set { this.worldOrigin = value; }
    }

    public CoordinateTransform WorldSize
    {
        get { return this.worldSize; }
        set
        {
            // Rejects an empty, non-positive or negative size with ArgumentOutOfRangeException.
            // The field is left unchanged on failure.
            if (value.IsEmpty() || !value.IsPositive() || value.GetWidth() < 0d || value.GetHeight() < 0d)
            {
                throw new ArgumentOutOfRangeException("value");
            }
            this.worldSize = value;
        }
    }

    /// <summary>
    /// Returns a single point: the world origin offset by half the world size scaled by
    /// UnitsPerWidth. For a size of 8x10 at 100 units, that is an offset of (400, 500).
    /// </summary>
    public Point2D WorldBounds
    {
        get
        {
            Point2D origin = this.WorldOrigin;
            CoordinateTransform size = this.WorldSize;
            CoordinateTransform halfSize = size.Multiply(this.UnitsPerWidth * 0.5);
            return origin.Offset(halfSize);
        }
    }

    /// <summary>
    /// Uses the same half-size as WorldBounds and builds the box from that middle point and the
    /// half-size.
    /// </summary>
    public Box2D WorldBox()
    {
        CoordinateTransform size = this.WorldSize;
        CoordinateTransform halfSize = size.Multiply(this.UnitsPerWidth * 0.5);
        return new Box2D(this.WorldOrigin.Offset(halfSize), halfSize);
    }

    /// <summary>
    /// Shades the parts of the view box that lie outside the printable area. The area is
    /// worldOrigin plus worldSize times UnitsPerWidth. The method draws up to four translucent
    /// strips, a label above the area and a black border.
    /// </summary>
    private void PaintPrintArea()
    {
        // Nothing is drawn until both a world origin and a non-degenerate world size are set.
        if (this.worldOrigin.IsEmpty() || this.worldSize.IsDegenerate())
        {
            return;
        }
        target.BeginLayer(LayerMode.Overlay);
        target.SetSmoothingMode(SmoothingMode.HighSpeed);

        double left, top, right, bottom;
        target.GetViewBox(out left, out top, out right, out bottom);
        // The shade polygon starts as the whole view box, with vertices 0 = (left, top), 1 =
        // (right, top), 2 = (right, bottom) and 3 = (left, bottom). Each strip below moves two
        // vertices, draws, and moves them back.
        Polyline2 shade = new Polyline2(new Point2D[]{
            new Point2D(left, top),
            new Point2D(right, top),
            new Point2D(right, bottom),
            new Point2D(left, bottom)
        }, true);
        double areaLeft = this.worldOrigin.GetX();
        // The area's right and top edges are worldSize scaled by UnitsPerWidth from the origin.
        // For example, origin (0, 0), size 8x10 and 100 units give the area 0..800 by 0..1000.
        double areaRight = this.worldOrigin.GetX() + this.worldSize.GetWidth() * this.UnitsPerWidth;
        double areaTop = this.worldOrigin.GetY() + this.worldSize.GetHeight() * this.UnitsPerWidth;
        double areaBottom = this.worldOrigin.GetY();
        target.SetLineWidth(0d);
        target.SetColor(printAreaColor);
        target.SetAlpha(64);
        bool shaded = false;
        // Left strip: vertices 1 and 2 move in to areaLeft, so the polygon covers left..areaLeft
        // at full height. They are then reset to right.
        if (areaLeft > left)
        {
            Vertex2D first = shade.GetVertex(1);
            Vertex2D second = shade.GetVertex(2);
            first.X = areaLeft;
            second.X = areaLeft;
            target.DrawPolyline(shade);
            first.X = right;
            second.X = first.X;
            shaded = true;
        }
        // Right strip: vertices 0 and 3 move to areaRight, so the polygon covers areaRight..right.
        // They are then reset to left.
        if (areaRight < right)
        {
            Vertex2D first = shade.GetVertex(0);
            Vertex2D second = shade.GetVertex(3);
            first.X = areaRight;
            second.X = areaRight;
            target.DrawPolyline(shade);
            first.X = left;
            second.X = first.X;
            shaded = true;
        }
        // Narrows the polygon to the area's horizontal span before the top and bottom strips, so
        // the corners already shaded by the side strips are not shaded a second time.
        if (areaLeft > left)
        {
            shade.GetVertex(0).X = areaLeft;
            shade.GetVertex(3).X = areaLeft;
        }
        if (areaRight < right)
        {
            shade.GetVertex(1).X = areaRight;
            shade.GetVertex(2).X = areaRight;
        }
        // Bottom strip: the upper vertices 0 and 1 drop to areaBottom, covering areaBottom down to
        // bottom. They are then reset to top.
        if (areaBottom > bottom)
        {
            Vertex2D first = shade.GetVertex(0);
            Vertex2D second = shade.GetVertex(1);
            first.Y = areaBottom;
            second.Y = areaBottom;
            target.DrawPolyline(shade);
            first.Y = top;
            second.Y = top;
            shaded = true;
        }
        // Top strip: the lower vertices 2 and 3 rise to areaTop, covering areaTop up to top. The
        // label is drawn only in this case, centred on the area's top edge.
        if (areaTop < top)
        {
            Vertex2D first = shade.GetVertex(2);
            Vertex2D second = shade.GetVertex(3);
            first.Y = areaTop;
            second.Y = areaTop;
            target.DrawPolyline(shade);
            first.Y = bottom;
            second.Y = first.Y;
            shaded = true;
            if (!string.IsNullOrEmpty(this.printableAreaLabel))
            {
                TextLabel label = new TextLabel(this.printableAreaLabel, (areaLeft + areaRight) * 0.5, areaTop);
                // The label height scales with UnitsPerWidth, so the text keeps the same size
                // relative to the view. The font size is set to 1, with the size taken from the
                // label.
                label.SetHeight(this.UnitsPerWidth * 0.2f);
                target.SetAlignment(Alignment.BottomCenter);
                target.SetFontFamily("Verdana");
                target.SetFontStyle(FontStyle.Bold);
                target.SetColor(Color.Black);
                target.SetAlpha(255);
                target.SetFontSize(1d);
                target.SetBackgroundColor(Color.Transparent);
                target.DrawText(label);
            }
        }
        // The border is drawn only when at least one strip was shaded. An area that fully contains
        // the view gets no outline.
        if (shaded)
        {
            target.SetLineWidth(float.Epsilon);
            target.SetOutlineColor(Color.Black);
            target.SetOutlineAlpha(255);
            target.SetColor(Color.Transparent);
            Polyline2 border = new Polyline2(new Point2D[]{
                new Point2D(areaLeft, areaTop),
                new Point2D(areaRight, areaTop),
                new Point2D(areaRight, areaBottom),
                new Point2D(areaLeft, areaBottom)
            }, true);
            target.DrawPolyline(border);
        }
        target.EndLayer(1);
    }

    public Rectangle DeviceRectangle
    {
        get { return target.GetDeviceRectangle(); }
        // Goes through ViewShow with the current units, zoom and centre, so a resize keeps the
        // scale and the middle of the view.
        set { this.ViewShow(value, this.unitsPerWidth, this.zoomFactor, this.centerPoint); }
    }

    public float UnitsPerWidth
    {
        get { return unitsPerWidth; }
        // Changing the units also goes through ViewShow, which may snap the scale and raise
        // ViewChanged.
        set { this.ViewShow(target.GetDeviceRectangle(), value, this.zoomFactor, this.centerPoint); }
    }

    public float ZoomFactor
    {
        get { return zoomFactor; }
        set
        {
            if (value == this.ZoomFactor)
            {
                return;
            }
            this.ViewShow(target.GetDeviceRectangle(), unitsPerWidth, value, centerPoint);
        }
    }

    public double LogScaleFactor
    {
        get { return logScaleFactor; }
        private set { logScaleFactor = value; }
    }

    public bool SnapEnabled
    {
        get { return snapEnabled; }
        set
        {
            if (value == snapEnabled)
            {
                return;
            }
            snapEnabled = value;
            // Turning snapping off sets LogScaleFactor back to 1. ViewShow then recomputes the
            // scale with or without snapping.
            if (!value)
            {
                this.LogScaleFactor = 1d;
            }
            this.ViewShow(target.GetDeviceRectangle(), unitsPerWidth, zoomFactor, centerPoint);
        }
    }

    /// <summary>
    /// Measures the scene through GetExtents and then fits to it. A null context or a None mode
    /// leaves the view alone and returns None.
    /// </summary>
    public ViewChangeFlags FitTo(RenderContext context, ViewChangeFlags mode, float margin)
    {
        ViewChangeFlags result = ViewChangeFlags.None;
        if (mode != ViewChangeFlags.None && context != null)
        {
            double minX, minY, maxX, maxY;
            this.GetExtents(context, out minX, out minY, out maxX, out maxY);
            result = this.FitTo(minX, minY, maxX, maxY, mode, margin);
        }
        return result;
    }

    /// <summary>
    /// Changes pan, units and zoom, as selected by the flags in mode, so the given extents fit the
    /// view with a fractional margin. It returns the flags of what actually changed.
    /// </summary>
    public ViewChangeFlags FitTo(double minX, double minY, double maxX, double maxY, ViewChangeFlags mode, float margin)
    {
        if (mode == ViewChangeFlags.None)
        {
            return ViewChangeFlags.None;
        }
        // GetExtents leaves minX at +Infinity when nothing was measured, so an empty scene returns
        // None here.
        if (double.IsPositiveInfinity(minX))
        {
            return ViewChangeFlags.None;
        }
        ViewChangeFlags result = ViewChangeFlags.None;
        Point2D minimum = new Point2D(minX, minY);
        CoordinateTransform extents = new CoordinateTransform(maxX - minX, maxY - minY);
        Point2D center = this.ViewCenter;
        CoordinateTransform currentSize = this.ViewSize;
        if ((mode & ViewChangeFlags.Pan) != 0)
        {
            // Pan moves the view so the middle of the view box lands on the middle of the extents.
            // The change comes from the difference built from these two points.
            Point2D extentsCenter = minimum.Offset(CoordinateTransform.Scale(extents, 0.5));
            CoordinateTransform shift = new CoordinateTransform(center.Offset(CoordinateTransform.Scale(currentSize, 0.5)), extentsCenter);
            center = center.Offset(shift);
            if (Point2D.AreDifferent(center, this.ViewCenter))
            {
                this.ViewCenter = center;
                result |= ViewChangeFlags.Pan;
            }
        }
        else
        {
            // Without pan, the fit is made symmetric about the current middle. For a middle at x =
            // 10 with minX 4 and maxX 20, halfWidth is max(6, 10) = 10, so the width to fit is 20.
            Point2D viewMiddle = center.Offset(CoordinateTransform.Scale(currentSize, 0.5));
            double halfWidth = Math.Max(Math.Abs(minX - viewMiddle.GetX()), Math.Abs(maxX - viewMiddle.GetX()));
            double halfHeight = Math.Max(Math.Abs(minY - viewMiddle.GetY()), Math.Abs(maxY - viewMiddle.GetY()));
            extents = new CoordinateTransform(2d * halfWidth, 2d * halfHeight);
        }
        if (!extents.IsDegenerate())
        {
            // The margin enlarges the extents by 1 / (1 - margin). For example, 0.2 gives a factor
            // of 1.25.
            extents = CoordinateTransform.Scale(extents, 1f / (1f - margin));
            double units = this.UnitsPerWidth;
            if ((mode & ViewChangeFlags.UnitsIncreased) != 0)
            {
                // Units only grow when the extents overflow the view on some axis. For extents
                // 300x100 in a 200x200 view the ratios are 1.5 and 0.5, so units are multiplied by
                // 1.5.
                if (extents.GetWidth() > currentSize.GetWidth() || extents.GetHeight() > currentSize.GetHeight())
                {
                    double widthRatio = extents.GetWidth() / currentSize.GetWidth();
                    double heightRatio = extents.GetHeight() / currentSize.GetHeight();
                    units *= Math.Max(widthRatio, heightRatio);
                }
            }
            // Units shrink only when the extents are smaller on both axes, by the larger ratio, so
            // neither axis ends up too small.
            if ((mode & ViewChangeFlags.UnitsDecreased) != 0 && extents.GetWidth() < currentSize.GetWidth() && extents.GetHeight() < currentSize.GetHeight())
            {
                double widthRatio = extents.GetWidth() / currentSize.GetWidth();
                double heightRatio = extents.GetHeight() / currentSize.GetHeight();
                units *= Math.Max(widthRatio, heightRatio);
            }
            float newUnits = (float)units;
            newUnits = Math.Max(newUnits, 0.001f);
            // Units are clamped to 0.001..1000 before comparing, so a clamped value equal to the
            // current one reports no change.
            newUnits = Math.Min(newUnits, 1000f);
            if (newUnits != unitsPerWidth)
            {
                if (newUnits < unitsPerWidth)
                {
                    result |= ViewChangeFlags.UnitsDecreased;
                }
                else
                {
                    result |= ViewChangeFlags.UnitsIncreased;
                }
                this.UnitsPerWidth = newUnits;
                // Setting UnitsPerWidth runs ViewShow, which changes ViewSize, so the zoom ratios
                // below use the resized view.
                currentSize = this.ViewSize;
            }
            if ((mode & ViewChangeFlags.AdjustZoom) != 0)
            {
                double zoom = this.ZoomFactor;
                if ((mode & ViewChangeFlags.ZoomOut) != 0)
                {
                    if (extents.GetWidth() > currentSize.GetWidth() || extents.GetHeight() > currentSize.GetHeight())
                    {
                        double widthRatio = currentSize.GetWidth() / extents.GetWidth();
                        double heightRatio = currentSize.GetHeight() / extents.GetHeight();
                        // Zooming out takes the smaller ratio so both axes fit. The next factor
                        // corrects for the ratio between UnitsPerWidth and dpiScale * ZoomFactor,
                        // which snapping can change.
                        zoom *= Math.Min(widthRatio, heightRatio);
                        zoom *= this.UnitsPerWidth / (dpiScale * this.ZoomFactor);
                    }
                }
                if ((mode & ViewChangeFlags.ZoomIn) != 0 && extents.GetWidth() < currentSize.GetWidth() && extents.GetHeight() < currentSize.GetHeight())
                {
                    double widthRatio = currentSize.GetWidth() / extents.GetWidth();
                    double heightRatio = currentSize.GetHeight() / extents.GetHeight();
                    zoom *= Math.Min(widthRatio, heightRatio);
                    zoom *= this.UnitsPerWidth / (dpiScale * this.ZoomFactor);
                }
                float newZoom = (float)zoom;
                newZoom = Math.Max(newZoom, 0.001f);
                newZoom = Math.Min(newZoom, 1000f);
                if (newZoom != zoomFactor)
                {
                    if (newZoom < zoomFactor)
                    {
                        result |= ViewChangeFlags.ZoomOut;
                    }
                    else
                    {
                        result |= ViewChangeFlags.ZoomIn;
                    }
                    // The flag is chosen from the clamped newZoom. Any value above 10 is then
                    // stored as 9.99.
                    this.ZoomFactor = newZoom > 10f ? 9.99f : newZoom;
                }
            }
        }
        return result;
    }

    public ViewChangeFlags FitTo(Box2D box, ViewChangeFlags mode, float margin = 0f)
    {
        return this.FitTo(box.GetMinX(), box.GetMinY(), box.GetMaxX(), box.GetMaxY(), mode, margin);
    }

    public void GetExtents(RenderContext context, out double minX, out double minY, out double maxX, out double maxY)
    {
        // The scene is measured by a lazily created BoundsCalculator between BeginRender and
        // EndRender, because it calls target methods during its walk.
        if (imageSource == null)
        {
            if (boundsCalculator == null)
            {
                boundsCalculator = new BoundsCalculator(this);
            }
            target.BeginRender();
            boundsCalculator.Calculate(context, out minX, out minY, out maxX, out maxY);
            target.EndRender();
            return;
        }
        // An image source is measured from its origin, with its pixel width and height each
        // divided by 96.
        CoordinateTransform sourceSize = new CoordinateTransform(imageSource.GetWidth() / 96d, imageSource.GetHeight() / 96d);
        minX = imageSourceOrigin.GetX();
        minY = imageSourceOrigin.GetY();
        maxX = minX + sourceSize.GetWidth();
        maxY = minY + sourceSize.GetHeight();
    }

    public IList FindItems(RenderContext context, Point2D point)
    {
        if (this.queryTool == null)
        {
            this.queryTool = new SceneQueryTool(this);
        }
        CoordinateTransform deviceSize = this.DeviceSize;
        double deviceWidth = deviceSize.GetWidth();
        // The tolerance is a vector one eighth of the device width, with a negated y, converted by
        // Transform from Space.Eye to Space.Device.
        this.queryTool.SetTolerance(this.Transform(Space.Eye, Space.Device, new CoordinateTransform(deviceWidth * 0.125, -deviceWidth * 0.125)));
        target.BeginRender();
        IList found = this.queryTool.FindAt(context, point);
        target.EndRender();
        return found;
    }

    public void Render(RenderContext context, Color background, PaintEventArgs e)
    {
        // Uses the event's Graphics, so painting goes through the overload that draws the print
        // area.
        this.Render(context, background, e.Graphics);
    }

    /// <summary>
    /// Clips to the rectangle and draws the background and then the scene or image source, all
    /// between BeginRender and EndRender. This overload does not paint the print area.
    /// </summary>
    public void Render(RenderContext context, Color background, Rectangle clipRectangle)
    {
        target.BeginRender();
        target.SetClipRectangle(clipRectangle);
        target.SetSmoothingMode(SmoothingMode.AntiAlias);
        this.DrawBackground(background);
        // A zoom of 0 or less draws only the background.
        if (zoomFactor > 0f)
        {
            if (imageSource != null)
            {
                target.DrawImageSource(imageSource, imageSourceOrigin);
            }
            else
            {
                // The renderer is created once and reused on later calls.
                if (renderer == null)
                {
                    renderer = new GraphicsRenderer(this);
                }
                renderer.Render(context);
            }
        }
        target.EndRender();
    }

    public void Render(RenderContext context, Color background)
    {
        this.Render(context, background, target.GetDeviceRectangle());
    }

    public void Render(RenderContext context, Color background, Graphics graphics)
    {
        // This overload starts through SetGraphics instead of BeginRender, and still ends with
        // EndRender.
        target.SetGraphics(graphics);
        this.DrawBackground(background);
        target.SetSmoothingMode(SmoothingMode.AntiAlias);
        graphics.CompositingQuality = CompositingQuality.HighQuality;
        if (zoomFactor > 0f)
        {
            if (imageSource != null)
            {
                target.DrawImageSource(imageSource, imageSourceOrigin);
            }
            else
            {
                if (renderer == null)
                {
                    renderer = new GraphicsRenderer(this);
                }
                renderer.Render(context);
            }
        }
        // The print-area overlay is drawn only when the background colour is not fully
        // transparent.
        if (background.A != 0)
        {
            this.PaintPrintArea();
        }
        target.EndRender();
    }

    /// <summary>
    /// Draws the background image, the grid and the background colour in that order. The colour's
    /// alpha decides whether the target is cleared or a translucent layer is filled.
    /// </summary>
    private void DrawBackground(Color color)
    {
        // An image is drawn only when ImageAlpha is below 255. The background colour then takes
        // ImageAlpha, so the fill that follows lets the image show through it.
        if (image != null && this.ImageAlpha != 255)
        {
            target.Clear(color);
            this.DrawBackgroundImage();
            color = Color.FromArgb(this.ImageAlpha, color);
        }
        // With the colour map, the grid drawing replaces the plain fill. The snapped grid returns
        // without a Clear, while the unsnapped grid clears with the colour first.
        if (useColorMap)
        {
            target.SetGradient(this.GridStepScale, color, backColor, foreColor, !this.SnapEnabled);
            if (this.SnapEnabled)
            {
                target.DrawSnappedGrid(Point2D.Origin);
                return;
            }
            target.Clear(color);
            target.DrawGrid(Point2D.Origin);
            return;
        }
        if (color.A != 0)
        {
            // An opaque colour clears the target. A translucent one is filled in a Background
            // layer so it blends. A fully transparent one draws nothing.
            if (color.A == 255)
            {
                target.Clear(color);
                return;
            }
            target.BeginLayer(LayerMode.Background);
            target.SetColor(color);
            target.SetAlpha(color.A);
            target.Fill();
            target.EndLayer(1);
        }
    }

    /// <summary>
    /// Passing null as the source makes Render and GetExtents go back to the scene.
    /// </summary>
    public void SetImageSource(ImageSource source, Point2D origin)
    {
        imageSource = source;
        imageSourceOrigin = origin;
    }

    public int SetScale(float units, float zoom)
    {
        // Keeps the current device rectangle and applies new units and zoom, returning ViewShow's
        // change code.
        return this.ViewShow(this.DeviceRectangle, units, zoom, Point2D.Origin);
    }

    /// <summary>
    /// Updates the device rectangle, the view box and the scales of the view.
    /// </summary>
    public int ViewShow(Rectangle deviceRectangle, float units, float zoom, Point2D origin)
    {
        // The device rectangle is clamped to at least 2x2 pixels.
        if (deviceRectangle.Width < 2)
        {
            deviceRectangle.Width = 2;
        }
        if (deviceRectangle.Height < 2)
        {
            deviceRectangle.Height = 2;
        }
        SizeF deviceSize = target.GetDeviceSize();
        // displayGrids starts as zoom / units * device width. The loops bring it into the range
        // width/12..width*10/12 by powers of ten, and gridStepScale records the factor. For
        // example, zoom 1.234, units 800 and width 800 give 1.234, then 12.34, then 123.4, so
        // gridStepScale is 100.
        double displayGrids = zoom / units * deviceSize.Width;
        gridStepScale = 1f;
        while (displayGrids < deviceSize.Width * 0.08333333)
        {
            gridStepScale *= 10f;
            displayGrids *= 10d;
        }
        while (displayGrids > deviceSize.Width * 0.83333333)
        {
            gridStepScale *= 0.1f;
            displayGrids *= 0.1d;
        }
        double scale;
        if (this.SnapEnabled)
        {
            // Continuing the example, snappedGrids is 123.4 and floor gives 123, so LogScaleFactor
            // is about 0.99676. The scale becomes 800 / (1.234 * 0.99676), about 650.4, so the
            // grid count falls on a whole number.
            double snappedGrids = gridStepScale * zoom / units * deviceSize.Width;
            this.LogScaleFactor = Math.Floor(snappedGrids) / snappedGrids;
            scale = units / (zoom * this.LogScaleFactor);
        }
        else
        {
            scale = units / zoom;
        }

        bool scaleChanged = scale != dpiScale;
        double stepX = 0d, stepY = 0d;
        double left = 0d, top = 0d, right = 0d, bottom = 0d;
        Rectangle oldRectangle = target.GetDeviceRectangle();
        int result;
        CoordinateTransform newSize;
        // The result code uses bit 1 for "device rectangle changed" (new size, new scale or only
        // moved) and adds 2 when the view box size changes. The value 3 means both.
        if (deviceRectangle.Size != oldRectangle.Size || scaleChanged)
        {
            result = 1;
            stepX = scale / deviceSize.Width;
            stepY = scale / deviceSize.Height;
            // stepX and stepY are view units per device pixel. The new view size is that step
            // times the pixel size of the rectangle.
            newSize = new CoordinateTransform(stepX * deviceRectangle.Width, stepY * deviceRectangle.Height);
        }
        else
        {
            result = deviceRectangle.Location != oldRectangle.Location ? 1 : 0;
            newSize = viewSize;
        }
        if (CoordinateTransform.AreDifferent(newSize, viewSize))
        {
            result += 2;
            Point2D corner = centerPoint.Offset(CoordinateTransform.Scale(-0.5, newSize));
            left = corner.GetX();
            bottom = corner.GetY();
            // Aligns the corner to the pixel grid, offset by half a step. With stepX 1 and left
            // 3.3, IEEERemainder(2.8, 1) is -0.2, so left becomes 3.5.
            left -= Math.IEEERemainder(left - stepX * 0.5, stepX);
            bottom -= Math.IEEERemainder(bottom - stepY * 0.5, stepY);
            right = left + newSize.GetWidth();
            top = bottom + newSize.GetHeight();
        }
        switch (result)
        {
            case 1:
                target.SetDeviceRectangle(deviceRectangle);
                break;
            case 2:
                target.SetViewBox(left, top, right, bottom);
                break;
            // The device rectangle and the view box are set together. If SetViewBox throws, the
            // old device rectangle is restored before rethrowing, so the target does not keep a
            // half-applied state.
            case 3:
                Rectangle previousRectangle = target.GetDeviceRectangle();
                target.SetDeviceRectangle(deviceRectangle);
                try
                {
                    target.SetViewBox(left, top, right, bottom);
                }
                catch
                {
                    target.SetDeviceRectangle(previousRectangle);
                    throw;
                }
                break;
        }
        if (result != 0)
        {
            this.RefreshTransforms();
        }

        // The change flags compare the new arguments with fields that have not been updated yet.
        // They are built only when a handler is attached, so this block must stay before the
        // assignments below.
        ViewChangeFlags changes = ViewChangeFlags.None;
        if (ViewChanged != null)
        {
            if (zoom < zoomFactor)
            {
                changes = ViewChangeFlags.ZoomOut;
            }
            else if (zoom > zoomFactor)
            {
                changes = ViewChangeFlags.ZoomIn;
            }
            if (units < unitsPerWidth)
            {
                changes |= ViewChangeFlags.UnitsDecreased;
            }
            else if (units > unitsPerWidth)
            {
                changes |= ViewChangeFlags.UnitsIncreased;
            }
            if (newSize.GetWidth() < viewSize.GetWidth())
            {
                changes |= ViewChangeFlags.WidthDecreased;
            }
            else if (newSize.GetWidth() > viewSize.GetWidth())
            {
                changes |= ViewChangeFlags.WidthIncreased;
            }
            if (newSize.GetHeight() < viewSize.GetHeight())
            {
                changes |= ViewChangeFlags.HeightDecreased;
            }
            else if (newSize.GetHeight() > viewSize.GetHeight())
            {
                changes |= ViewChangeFlags.HeightIncreased;
            }
            if ((result & 1) != 0)
            {
                changes |= ViewChangeFlags.DeviceChanged;
            }
        }
        // The fields are updated only after the comparisons. The pan and image extents are
        // recomputed only when the scale or the units really changed.
        bool unitsChanged = units != unitsPerWidth;
        unitsPerWidth = units;
        zoomFactor = zoom;
        viewSize = newSize;
        if (scaleChanged)
        {
            dpiScale = scale;
            this.RefreshScaledPan();
        }
        if (unitsChanged)
        {
            this.RefreshImageExtents();
            target.UnitsPerWidth = this.UnitsPerWidth;
        }
        if (changes != ViewChangeFlags.None)
        {
            ViewChanged?.Invoke(this, new ViewEventArgs(changes));
        }
        return result;
    }

    /// <summary>
    /// Equal spaces return the input unchanged. Otherwise each overload maps through the transform
    /// from GetTransform.
    /// </summary>
    public CoordinateTransform Transform(Space origin, Space destination, CoordinateTransform vector)
    {
        if (origin != destination)
        {
            return GetTransform(origin, destination).TransformVector(vector);
        }
        return vector;
    }

    public CoordinateTransform[] Transform(Space origin, Space destination, CoordinateTransform[] vectors)
    {
        if (origin != destination)
        {
            return GetTransform(origin, destination).TransformVectors(vectors);
        }
        return vectors;
    }

    public Point2D Transform(Space origin, Space destination, Point2D point)
    {
        if (origin != destination)
        {
            return GetTransform(origin, destination).TransformPoint(point);
        }
        return point;
    }

    public Point2D[] Transform(Space origin, Space destination, Point2D[] points)
    {
        if (origin != destination)
        {
            return GetTransform(origin, destination).TransformPoints(points);
        }
        return points;
    }

    /// <summary>
    /// Looks up the cached transform. On a miss it inverts a clone of the reverse entry, builds
    /// Device-to-Local by way of Eye, or inverts Device-to-Local for Local-to-Device. It then
    /// caches the result, and throws InvalidOperationException when nothing applies.
    /// </summary>
    public Transform2D GetTransform(Space origin, Space destination)
    {
        Transform2D transform = this.transforms[(int)origin, (int)destination];
        if (transform == null)
        {
            transform = this.transforms[(int)destination, (int)origin];
            if (transform != null)
            {
                // The reverse entry is cloned before inverting so that the cached instance stays
                // unchanged.
                transform = transform.Clone().Invert();
            }
            else if (origin == Space.Device)
            {
                if (destination == Space.Local)
                {
                    transform = this.GetTransform(Space.Device, Space.Eye).Clone();
                    transform.Append(this.GetTransform(Space.Eye, Space.Local));
                }
            }
            else if (origin == Space.Local && destination == Space.Device)
            {
                transform = this.GetTransform(destination, origin).Clone().Invert();
            }
            if (transform == null)
            {
                throw new InvalidOperationException("Transform currently unsupported from " + destination.ToString() + " to " + origin.ToString());
            }
            this.transforms[(int)origin, (int)destination] = transform;
        }
        return transform;
    }

    /// <summary>
    /// Rebuilds the eye/device pair in place from the target's current view box and device
    /// rectangle, then drops the Local compositions so GetTransform rebuilds them from the new
    /// pair.
    /// </summary>
    private void RefreshTransforms()
    {
        double left, top, right, bottom;
        target.GetViewBox(out left, out top, out right, out bottom);
        Rectangle deviceRectangle = target.GetDeviceRectangle();
        // Pixels per view unit on each axis. For example, a view box 400 units wide over 800
        // pixels gives 2.
        CoordinateTransform scale = new CoordinateTransform(deviceRectangle.Size.Width / (right - left), deviceRectangle.Size.Height / (top - bottom));
        Transform2D eyeToDevice = this.transforms[3, 1];
        // Starts from a y-flip shifted by the half-pixel offsets, then applies the scale and moves
        // the box's left-bottom corner to the origin. This gives the same mapping that the view
        // box set up.
        eyeToDevice.Set(new CoordinateTransform(1d, -1d), Angle.Zero, new CoordinateTransform(-0.5, deviceRectangle.Height - 0.5));
        eyeToDevice.Combine(scale, Angle.Zero, CoordinateTransform.Empty);
        eyeToDevice.Combine(new CoordinateTransform(1d, 1d), Angle.Zero, new CoordinateTransform(-left, -bottom));
        // [3,1] and [1,3] are updated in place rather than replaced, so any holder of these
        // instances sees the new values.
        transforms[1, 3].CopyFrom(eyeToDevice);
        transforms[1, 3].Invert();
        transforms[0, 3] = null;
        transforms[3, 0] = null;
    }

    /// <summary>
    /// The display transform changes whenever the target's transform stack changes. The cached
    /// inverse at [0,1] and the Local/Device compositions at [0,3] and [3,0] are dropped so they
    /// are rebuilt from the new value.
    /// </summary>
    private void RefreshDisplayTransform()
    {
        transforms[1, 0] = target.GetDisplayTransform();
        this.transforms[0, 1] = null;
        transforms[0, 3] = null;
        transforms[3, 0] = null;
    }

    /// <summary>
    /// Walks a RenderContext as a visitor and turns scene commands into state changes on the
    /// target. Subclasses decide how items are drawn or measured.
    /// </summary>
    public class SceneRenderer : SceneVisitor
    {
        protected readonly DrawingView view;

        public readonly RenderTarget target;

        private Color fillColor;

        private bool fillEnabled;

        private CoordinateTransform screenSize;

        /// <summary>
        /// Zero means alpha commands apply. A positive value counts the scope levels during which
        /// VisitAlpha ignores them (see VisitScope, EnterScope and LeaveScope).
        /// </summary>
        private int alphaLockDepth;

        public SceneRenderer(DrawingView view)
        {
            this.view = view;
            this.target = view.Target;
        }

        /// <summary>
        /// A null context does nothing. Each walk resets the fill colour and fill state from the
        /// target's default and samples the screen size used by VisitViewport.
        /// </summary>
        public void Render(RenderContext context)
        {
            if (context == null)
            {
                return;
            }
            this.fillColor = this.target.GetDefaultFillColor();
            this.fillEnabled = this.fillColor.A != 0;
            SizeF size = this.target.GetScreenSize();
            this.screenSize = new CoordinateTransform(size.Width, size.Height);
            context.Accept(this);
        }

        public override void VisitClipPath(GraphicsPath path)
        {
            this.target.SetClip(path);
        }

        public override void VisitEntity(EntityContext entity)
        {
            // Remembers the target's transform depth before any commands run, so transforms pushed
            // by commands such as VisitSpace can be popped when the entity ends.
            int savedDepth = int.MinValue;
            this.target.Quality = RenderQuality.Normal;
            this.target.ReferenceAlignment = Alignment.MiddleCenter;

            SceneList commands = entity.GetAttributes().GetCommands();
            int commandCount = commands.Count;
            if (commandCount != 0)
            {
                savedDepth = this.target.GetTransformDepth();
                this.target.BeginLayer(LayerMode.Overlay);
                // EnterScope runs before this entity's commands, so an alpha scope opened by these
                // commands starts at 1 and is only raised by the descendants' EnterScope calls.
                this.EnterScope();
                this.VisitCommands(commands);
            }
            if (entity.GetItems().Count != 0)
            {
                this.DrawItems(entity);
            }
            if (entity.Count != 0)
            {
                this.VisitChildren(entity);
            }
            if (commandCount != 0)
            {
                // Closes the layer and the scope in reverse order of opening. Any remaining extra
                // transform depth is then popped and the display transform re-read, so the cached
                // Local transforms match again.
                this.target.EndLayer(1);
                this.LeaveScope();
                int extraDepth = this.target.GetTransformDepth() - savedDepth;
                if (extraDepth > 0)
                {
                    this.target.PopTransform(extraDepth);
                    this.view.RefreshDisplayTransform();
                }
            }
        }

        public void VisitCommands(SceneList commands)
        {
            int count = commands.Count;
            // Commands are visited from first to last, so a later command overrides an earlier one.
            for (int index = 0; index < count; index++)
            {
                commands.GetItem(index).Accept(this);
            }
        }

        /// <summary>
        /// Casts each item to SceneLeaf and visits it in order. Subclasses override this to draw
        /// from a cache or to measure instead.
        /// </summary>
        protected virtual void DrawItems(EntityContext entity)
        {
            ItemList items = entity.GetItems();
            int count = items.Count;
            if (count == 1)
            {
                ((SceneLeaf)items.GetItem(0)).Accept(this);
                return;
            }
            for (int index = 0; index < count; index++)
            {
                ((SceneLeaf)items.GetItem(index)).Accept(this);
            }
        }

        /// <summary>
        /// Visits children 0..Count-1 in order. It needs at least one child, which VisitEntity
        /// checks before calling.
        /// </summary>
        protected virtual void VisitChildren(EntityContext entity)
        {
            int last = entity.Count - 1;
            if (last > 0)
            {
                for (int index = 0; index < last; index++)
                {
                    entity.GetChild(index).Accept(this);
                }
            }
            entity.GetChild(last).Accept(this);
        }

        /// <summary>
        /// Pushes a transform that is not popped here. The depth check in VisitEntity removes it
        /// when the entity that held the command ends. For Eye space the transform is reset, so the
        /// following items draw in eye coordinates.
        /// </summary>
        public override void VisitSpace(SpaceCommand command)
        {
            this.target.PushTransform();
            if (command.Space == Space.Eye)
            {
                this.target.ResetTransform();
                this.view.RefreshDisplayTransform();
            }
        }

        public override void VisitBlockReference(BlockReference block)
        {
            // Applies the block's scale, rotation and anchor for the nested visit. The display
            // transform is refreshed after both the apply and the pop, so view.Transform stays
            // correct inside and after the block.
            this.target.PushTransform();
            this.target.ApplyTransform(block.GetScale(), block.GetRotation(), CoordinateTransform.FromPoint(block.GetAnchor().Position));
            this.view.RefreshDisplayTransform();
            this.VisitEntity(block);
            this.target.PopTransform(1);
            this.view.RefreshDisplayTransform();
        }

        public override void VisitViewport(ViewportNode viewport)
        {
            if (viewport.GetTarget() == null)
            {
                return;
            }
            CoordinateTransform size = viewport.GetSize();
            CoordinateTransform minimumSize = this.screenSize;
            // A viewport with no target, or smaller than the screen size on either axis, is
            // skipped entirely.
            if (size.GetWidth() < minimumSize.GetWidth() || size.GetHeight() < minimumSize.GetHeight())
            {
                return;
            }
            this.target.PushTransform();
            this.target.ApplyTransform(viewport.GetScale(), viewport.GetRotation(), CoordinateTransform.FromPoint(viewport.GetAnchor().Position));
            this.view.RefreshDisplayTransform();
            this.VisitEntity(viewport);
            this.target.PopTransform(1);
            this.view.RefreshDisplayTransform();
        }

        public override void VisitColor(ColorCommand command)
        {
            this.target.SetColor(command.Color);
        }

        public override void VisitAlpha(AlphaCommand command)
        {
            // While an alpha scope is active, alpha commands are ignored. For example, an alpha
            // scope among entity A's commands sets the depth to 1; a child entity's EnterScope
            // raises it to 2 and its LeaveScope lowers it back; A's LeaveScope brings it to 0, so
            // the lock covers the rest of A's commands and all its descendants.
            if (this.alphaLockDepth > 0)
            {
                return;
            }
            this.target.SetAlpha(command.Alpha);
        }

        public override void VisitFillColor(ColorSetting setting)
        {
            // The colour is always remembered but only applied while fill is enabled, so a later
            // visible VisitVisibility can restore it.
            this.fillColor = setting.Color;
            if (this.fillEnabled)
            {
                this.target.SetFillColor(this.fillColor);
            }
        }

        public override void VisitVisibility(VisibilityCommand command)
        {
            // Hidden makes the fill transparent without losing the stored colour. Visible applies
            // the command's alpha and then the stored colour.
            this.fillEnabled = !command.IsHidden();
            if (this.fillEnabled)
            {
                this.target.SetFillAlpha(command.Value);
                this.target.SetFillColor(this.fillColor);
                return;
            }
            this.target.SetFillColor(Color.Transparent);
        }

        public override void VisitOutlineColor(OutlineColorCommand command)
        {
            this.target.SetOutlineColor(command.Color);
        }

        public override void VisitOutlineAlpha(OutlineAlphaCommand command)
        {
            this.target.SetOutlineAlpha(command.Value);
        }

        public override void VisitOutlineWidth(OutlineWidthCommand command)
        {
            this.target.SetOutlineWidth(command.GetValue());
        }

        public override void VisitLineWidth(LineWidthCommand command)
        {
            // Local widths pass through unchanged. Other spaces are converted to Local, and the
            // smaller component of the converted square is used so the line is not widened on the
            // stretched axis.
            if (command.GetSpace() == Space.Local)
            {
                this.target.SetLineWidth(command.Value);
                return;
            }
            double width = command.Value;
            if (command.GetSpace() == Space.Device)
            {
                SizeF deviceSize = this.target.GetDeviceSize();
                float pixelsPerUnit = deviceSize.Width / 96f;
                // Device widths are first scaled by the device width divided by 96 and rounded
                // half-to-even. A width of 1.5 with a device 192 wide gives 3.
                width = Math.Round(width * pixelsPerUnit);
            }
            CoordinateTransform localSize = this.view.Transform(Space.Local, command.GetSpace(), new CoordinateTransform(width, width));
            double localWidth = localSize.GetMinimumComponent();
            this.target.SetLineWidth(localWidth);
        }

        public override void VisitMiterLimit(MiterLimitCommand command)
        {
            this.target.SetMiterLimit(command.Value);
        }

        public override void VisitQuality(RenderQuality quality)
        {
            this.target.Quality = quality;
        }

        public override void VisitTextAlignment(TextAlignmentCommand command)
        {
            this.target.SetAlignment(command.Alignment);
        }

        public override void VisitFont(FontCommand command)
        {
            this.target.SetFontFamily(command.GetFamily());
            if (command.Unit == GraphicsUnit.World)
            {
                this.target.SetFontSize(command.GetSize());
            }
            else if (command.Unit == GraphicsUnit.Point)
            {
                // Point sizes become world sizes through dpiScale / 72. For example, 10 points at
                // dpiScale 720 gives 100. Units other than World and Point leave the font size
                // unchanged.
                this.target.SetFontSize(this.view.dpiScale * command.GetSize() / 72d);
            }
            this.target.SetFontStyle(command.GetStyle());
        }

        public override void VisitPatternColor(PatternColorCommand command)
        {
            this.target.SetPatternColor(command.Color);
        }

        public override void VisitStyle(StyleCommand command)
        {
            this.target.ApplyStyle(command);
        }

        public override void VisitPan(PanCommand command)
        {
            this.target.SetPan(command.X, command.Y);
        }

        public override void VisitReferenceAlignment(ReferenceAlignmentCommand command)
        {
            this.target.ReferenceAlignment = command.Alignment;
        }

        public override void VisitTransformMode(TransformModeCommand command)
        {
            this.target.SetTransformMode(TransformModeCommand.GetMode(command));
        }

        public override void VisitLineJoin(LineJoinCommand command)
        {
            this.target.SetLineJoin(command.Value);
        }

        public override void VisitStartCap(StartCapCommand command)
        {
            this.target.SetStartCap(command.Cap);
        }

        public override void VisitEndCap(EndCapCommand command)
        {
            this.target.SetEndCap(command.Cap);
        }

        public override void VisitScope<T>(ScopeCommand<T> command)
        {
            // Only an alpha scope starts the lock, and only when none is active, so a nested alpha
            // scope does not reset the count.
            if ((object)command is ScopeCommand<AlphaCommand> && this.alphaLockDepth == 0)
            {
                this.alphaLockDepth = 1;
            }
        }

        private void EnterScope()
        {
            if (this.alphaLockDepth != 0)
            {
                this.alphaLockDepth++;
            }
        }

        private void LeaveScope()
        {
            if (this.alphaLockDepth != 0)
            {
                this.alphaLockDepth--;
            }
        }
    }

    /// <summary>
    /// Draws the scene: leaves become arcs, lines, polylines, text, markers, fills and pictures on
    /// the target.
    /// </summary>
    private sealed class GraphicsRenderer : SceneRenderer
    {
        public GraphicsRenderer(DrawingView view)
            : base(view)
        {
        }

        public override void VisitImageBlock(ImageBlock block)
        {
            // The image block's clip is set before the base visit, so its contents are clipped to
            // it.
            this.target.SetClip(block.GetClip());
            base.VisitImageBlock(block);
        }

        protected override void DrawItems(EntityContext entity)
        {
            // When drawing is disabled, nothing is drawn or highlighted. An entity cache, if
            // present, replaces the per-item visit, and highlights are drawn over the items
            // afterwards.
            if (this.target.IsDrawingEnabled())
            {
                if (entity.GetCache() != null)
                {
                    entity.GetCache().Accept(this);
                }
                else
                {
                    base.DrawItems(entity);
                }
                if (this.target.GetHighlightMode() != HighlightMode.None)
                {
                    ItemList items = entity.GetItems();
                    this.target.DrawHighlight(items);
                }
            }
        }

        public override void VisitLeaf(SceneLeaf leaf)
        {
            GraphicItem item = leaf.GetItem();
            Geometry geometry = item as Geometry;
            if (geometry != null)
            {
                this.DrawGeometry(geometry);
                return;
            }
            // Text and markers are matched by exact type, so subclasses of TextLabel or Marker are
            // not drawn. Other item types are ignored.
            Type itemType = item.GetType();
            if (itemType == typeof(TextLabel))
            {
                this.target.DrawText((TextLabel)item);
                return;
            }
            if (itemType == typeof(Marker))
            {
                this.target.DrawMarker((Marker)item);
            }
        }

        public void DrawGeometry(Geometry geometry)
        {
            // Only arcs, line segments and polylines are drawn. Other geometry types fall through
            // silently.
            switch (geometry.GetGeometryType())
            {
                case GeometryType.Arc:
                    this.target.DrawArc((Arc2)geometry);
                    return;
                case GeometryType.LineSegment:
                    this.target.DrawLine((LineDefinition)geometry);
                    return;
                case GeometryType.PolyLine:
                    this.target.DrawPolyline((Polyline2)geometry);
                    return;
            }
        }

        public override void VisitFillRegion(FillRegion region)
        {
            SceneList commands = region.GetAttributes().GetCommands();
            int commandCount = commands.Count;
            // The region's own commands run inside an Overlay layer opened before and closed after
            // the Fill.
            if (commandCount != 0)
            {
                this.target.BeginLayer(LayerMode.Overlay);
                base.VisitCommands(commands);
            }
            this.target.Fill();
            if (commandCount != 0)
            {
                this.target.EndLayer(1);
            }
        }

        public override void VisitImage(PictureNode picture)
        {
            if (!this.target.IsDrawingEnabled())
            {
                return;
            }
            Image bitmap = picture.GetImage();
            if (bitmap == null)
            {
                return;
            }
            // The picture is drawn in a box around the origin with half its size. The picture's
            // scale, rotation and position are pushed just for this draw and popped afterwards.
            Box2D bounds = new Box2D(Point2D.Origin, CoordinateTransform.Scale(picture.GetSize(), 0.5));
            this.target.PushTransform();
            this.target.ApplyTransform(picture.GetScale().AsScale(), picture.GetRotation(), CoordinateTransform.FromPoint(picture.GetPosition()));
            this.target.DrawImage(bitmap, bounds);
            this.target.PopTransform(1);
        }
    }

    /// <summary>
    /// Reuses the scene walk to collect extents instead of drawing. The inherited command visitors
    /// still set state on the target, which is why GetExtents wraps the walk in BeginRender and
    /// EndRender.
    /// </summary>
    private sealed class BoundsCalculator : SceneRenderer
    {
        private double minX;

        private double minY;

        private double maxX;

        private double maxY;

        public BoundsCalculator(DrawingView view)
            : base(view)
        {
        }

        public void Calculate(RenderContext context, out double left, out double bottom, out double right, out double top)
        {
            // The bounds start inverted at +Infinity and -Infinity. A scene with no items returns
            // them unchanged, which FitTo takes as "nothing to fit".
            minX = double.PositiveInfinity;
            minY = minX;
            maxX = double.NegativeInfinity;
            maxY = maxX;
            this.Render(context);
            left = minX;
            bottom = minY;
            right = maxX;
            top = maxY;
        }

        protected override void DrawItems(EntityContext entity)
        {
            ItemList items = entity.GetItems();
            int count = items.Count;
            if (count != 0)
            {
                if (count == 1)
                {
                    // A single item and a whole list are passed to different ExtendBounds
                    // overloads, and both widen the running bounds in place.
                    this.target.ExtendBounds(items.ItemAt(0), ref minX, ref minY, ref maxX, ref maxY);
                    return;
                }
                this.target.ExtendBounds(items, ref minX, ref minY, ref maxX, ref maxY);
            }
        }

        public override void VisitViewport(ViewportNode viewport)
        {
            if (viewport.GetTarget() == null)
            {
                return;
            }
            CoordinateTransform size = viewport.GetSize();
            SizeF screenSize = this.target.GetScreenSize();
            if (size.GetWidth() < screenSize.Width || size.GetHeight() < screenSize.Height)
            {
                return;
            }
            // A large enough viewport adds its matrix to the bounds instead of walking its
            // contents. Viewports below the screen size are skipped, as in drawing.
            Matrix2D matrix = viewport.GetMatrix();
            this.target.ExtendBounds(matrix, ref minX, ref minY, ref maxX, ref maxY);
        }
    }
}
