/*
 * Turns scene geometry into GDI+ drawing calls. Each point goes from local units through the
 * current display transform to eye units, then through the view box onto device pixels, with Y
 * flipped and the pan added. A render pass runs BeginRender, then any state, transform and draw
 * calls, then EndRender, which unwinds open layers and releases a Graphics the target created.
 * Draw calls read one mutable State for colours, alphas, widths, dash and font. BeginLayer and
 * EndLayer save and restore that state together with the Graphics state, while PushTransform and
 * PopTransform do the same for the display transform. Draw calls do nothing when no Graphics is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Draws scene items with GDI+ on a Graphics, or on its own bitmap. It maps the view box (eye
    /// units, Y up) onto the device rectangle (pixels, Y down), keeps a stack of display transforms
    /// from local to eye units, and a drawing state that layers save and restore.
    /// </summary>
    public sealed class RenderTarget : IDisposable
    {
        /// <summary>
        /// Every field is a value type or a string, so the memberwise copy made by Clone is fully
        /// independent of the original; BeginLayer relies on this to snapshot the state.
        /// </summary>
        private sealed class State
        {
            /// <summary>
            /// OutlineColor starts fully transparent, so CanDraw refuses outlines of closed
            /// polylines until a colour is set.
            /// </summary>
            public Color Color = Color.Black, FillColor = DefaultFillColor, OutlineColor = Color.Transparent;
            public Color BackgroundColor = Color.Transparent, PatternColor = Color.Black;
            public byte Alpha = 255, FillAlpha = 255, OutlineAlpha = 255;
            /// <summary>
            /// LineWidth starts at 0 local units; CreatePen raises any width below one pixel to 1,
            /// so lines with no width set draw one pixel wide.
            /// </summary>
            public double LineWidth, OutlineWidth = 1d, FontSize = 1d;
            public float MiterLimit = 10f, MarkerSize = 6f;
            public string FontFamily = "Arial";
            public FontStyle FontStyle = FontStyle.Regular;
            public Alignment Alignment = Alignment.BottomLeft;
            public DashStyle Dash = DashStyle.Solid;
            public LineJoin LineJoin = LineJoin.Miter;
            public LineCap StartCap = LineCap.Flat, EndCap = LineCap.Flat;
            public Space TransformMode = Space.Local;
            public bool DrawingEnabled = true;

            public State Clone()
            {
                return (State)MemberwiseClone();
            }
        }

        public static readonly Color DefaultFillColor = Color.White;

        /// <summary>
        /// Only the width and height enter the mapping, the buffer size and Fill; the location
        /// takes no part in them.
        /// </summary>
        private Rectangle deviceRectangle;
        /// <summary>
        /// Device resolution in pixels per inch on each axis.
        /// </summary>
        private SizeF deviceSize;
        /// <summary>
        /// View box in eye units; SetViewBox keeps right above left and top above bottom, so the
        /// spans used as divisors are positive.
        /// </summary>
        private double viewLeft, viewTop, viewRight, viewBottom;
        private Graphics graphics;
        /// <summary>
        /// True only when BeginRender made the Graphics from the buffer; EndRender then disposes
        /// it, but never a Graphics passed to SetGraphics.
        /// </summary>
        private bool ownsGraphics;
        private Bitmap buffer;
        /// <summary>
        /// Maps local units to eye units; the stack below holds the copies saved by PushTransform.
        /// </summary>
        private Transform2D display = new Transform2D();
        private readonly Stack<Transform2D> transforms = new Stack<Transform2D>();
        private State state = new State();
        /// <summary>
        /// Each entry pairs a copy of the drawing state with the Graphics state saved at
        /// BeginLayer, or null when no Graphics was set.
        /// </summary>
        private readonly Stack<KeyValuePair<State, GraphicsState>> layers = new Stack<KeyValuePair<State, GraphicsState>>();
        /// <summary>
        /// Pan in points of 1/72 inch, which ToDevice converts to pixels with the device
        /// resolution.
        /// </summary>
        private float panX, panY;
        /// <summary>
        /// Grid spacing in view box units.
        /// </summary>
        private float gridStep = 1f;
        private Color gridFill, gridBack, gridFore;
        private HighlightMode highlightMode;

        public RenderQuality Quality;

        public Alignment ReferenceAlignment = Alignment.MiddleCenter;

        public float UnitsPerWidth;

        /// <summary>
        /// A target of the given size in pixels, with the given device resolution in pixels per
        /// inch.
        /// </summary>
        public RenderTarget(Rectangle deviceRectangle, SizeF deviceSize)
        {
            // The initial view box spans the pixel size, with bottom 0 and top at the height, so
            // one eye unit maps to one pixel and eye Y grows upward. A zero width or height makes
            // SetViewBox throw.
            this.deviceRectangle = deviceRectangle;
            this.deviceSize = deviceSize;
            SetViewBox(0d, deviceRectangle.Height, deviceRectangle.Width, 0d);
        }

        /// <summary>
        /// Assumes a resolution of 96 pixels per inch on both axes.
        /// </summary>
        public RenderTarget(Size size)
            : this(new Rectangle(Point.Empty, size), new SizeF(96f, 96f))
        {
        }

        public Rectangle GetDeviceRectangle() { return deviceRectangle; }

        public void SetDeviceRectangle(Rectangle value) { deviceRectangle = value; }

        public SizeF GetDeviceSize() { return deviceSize; }

        /// <summary>
        /// The size of one device pixel in eye units.
        /// </summary>
        public SizeF GetScreenSize()
        {
            // Example: a view box 200 units wide shown across 800 pixels gives 0.25 units per
            // pixel. The vertical figure is computed separately, so the two differ when the aspect
            // ratios differ.
            return new SizeF((float)((viewRight - viewLeft) / deviceRectangle.Width), (float)((viewTop - viewBottom) / deviceRectangle.Height));
        }

        public void SetViewBox(double left, double top, double right, double bottom)
        {
            // The negated comparisons also reject NaN edges, since every comparison with NaN is
            // false; equal or inverted edges throw.
            if (!(right > left) || !(top > bottom))
            {
                throw new ArgumentException("The view box must have a positive width and height.");
            }
            viewLeft = left;
            viewTop = top;
            viewRight = right;
            viewBottom = bottom;
        }

        public void GetViewBox(out double left, out double top, out double right, out double bottom)
        {
            left = viewLeft;
            top = viewTop;
            right = viewRight;
            bottom = viewBottom;
        }

        /// <summary>
        /// The lower left corner of the view box, which the view moves it by.
        /// </summary>
        public Point2D GetViewCenter()
        {
            return new Point2D(viewLeft, viewBottom);
        }

        public Bitmap GetBitmap() { return buffer; }

        public void SetGraphics(Graphics value)
        {
            graphics = value;
            ownsGraphics = false;
        }

        /// <summary>
        /// Without a Graphics set, drawing goes to the target's own bitmap of the device size.
        /// </summary>
        public void BeginRender()
        {
            // A Graphics set through SetGraphics is used as it is; otherwise drawing goes into the
            // target's own buffer.
            if (graphics == null)
            {
                // The buffer is kept across passes and recreated only when the device size
                // changes. Math.Max keeps both dimensions at least 1, because a bitmap cannot have
                // a zero size.
                if (buffer == null || buffer.Size != deviceRectangle.Size)
                {
                    buffer?.Dispose();
                    buffer = new Bitmap(Math.Max(1, deviceRectangle.Width), Math.Max(1, deviceRectangle.Height));
                }
                graphics = Graphics.FromImage(buffer);
                ownsGraphics = true;
            }
        }

        public void EndRender()
        {
            // Open layers are unwound first, so their saved Graphics states are restored while the
            // Graphics still exists.
            while (layers.Count > 0)
            {
                EndLayer(1);
            }
            if (ownsGraphics)
            {
                graphics.Dispose();
            }
            // The reference is cleared even when it came from SetGraphics, so an outside Graphics
            // must be set again before each pass; otherwise the next BeginRender falls back to the
            // buffer.
            graphics = null;
            ownsGraphics = false;
        }

        public void SetClipRectangle(Rectangle clip) { graphics?.SetClip(clip); }

        public void SetClip(GraphicsPath path)
        {
            if (graphics == null || path == null)
            {
                return;
            }
            // The path is cloned so the caller's path keeps its local coordinates. The clone is
            // mapped to device pixels through the current display transform and view box, then
            // intersected with the clip already in force, and it stays until a layer is restored
            // or the clip is set again.
            using (GraphicsPath device = (GraphicsPath)path.Clone())
            using (Matrix matrix = LocalToDevice())
            {
                device.Transform(matrix);
                graphics.SetClip(device, CombineMode.Intersect);
            }
        }

        public void SetSmoothingMode(SmoothingMode mode)
        {
            if (graphics != null)
            {
                graphics.SmoothingMode = mode;
            }
        }

        // Display transforms.

        public Transform2D GetDisplayTransform() { return display; }

        /// <summary>
        /// Saves a clone, so later changes to display leave the saved copy as it was.
        /// </summary>
        public void PushTransform() { transforms.Push(display.Clone()); }

        public void ApplyTransform(CoordinateTransform scale, Angle rotation, CoordinateTransform translation)
        {
            // Folds the scale, rotation and translation into the current display transform. Pair
            // it with PushTransform and PopTransform to confine it to one branch of the scene.
            display.Combine(scale, rotation, translation);
        }

        public void PopTransform(int count)
        {
            // Pops up to count entries and keeps the last one popped. Example: with three saved
            // and PopTransform(2), display becomes the second one pushed. With fewer entries than
            // count, it stops at the bottom of the stack instead of throwing.
            for (int i = 0; i < count && transforms.Count > 0; i++)
            {
                display = transforms.Pop();
            }
        }

        public int GetTransformDepth() { return transforms.Count; }

        /// <summary>
        /// Resets only the current transform; entries saved by PushTransform stay on the stack.
        /// </summary>
        public void ResetTransform() { display = new Transform2D(); }

        public void SetPan(float x, float y)
        {
            // The pan is applied after the view box mapping: a positive x moves drawing right, and
            // a positive y moves it up, because ToDevice subtracts the y pan.
            panX = x;
            panY = y;
        }

        public void SetTransformMode(Space mode) { state.TransformMode = mode; }

        // Drawing state.

        public void BeginLayer(LayerMode mode)
        {
            // Saves a copy of the drawing state and, when a Graphics is set, its GDI+ state
            // including the clip and smoothing mode, so SetClip and SetSmoothingMode calls inside
            // the layer are undone by EndLayer.
            layers.Push(new KeyValuePair<State, GraphicsState>(state.Clone(), graphics?.Save()));
        }

        public void EndLayer(int count)
        {
            for (int i = 0; i < count && layers.Count > 0; i++)
            {
                KeyValuePair<State, GraphicsState> saved = layers.Pop();
                // Each popped entry replaces the whole drawing state. Asking for more layers than
                // are open stops once none are left.
                state = saved.Key;
                if (graphics != null && saved.Value != null)
                {
                    graphics.Restore(saved.Value);
                }
            }
        }

        public Color GetDefaultFillColor() { return DefaultFillColor; }

        public void SetColor(Color value) { state.Color = value; }

        public void SetAlpha(byte value) { state.Alpha = value; }

        public void SetFillColor(Color value) { state.FillColor = value; }

        public void SetFillAlpha(byte value) { state.FillAlpha = value; }

        public void SetOutlineColor(Color value) { state.OutlineColor = value; }

        public void SetOutlineAlpha(byte value) { state.OutlineAlpha = value; }

        public void SetOutlineWidth(double value) { state.OutlineWidth = value; }

        public void SetLineWidth(double value) { state.LineWidth = value; }

        public void SetMiterLimit(float value) { state.MiterLimit = value; }

        public void SetLineJoin(LineJoin value) { state.LineJoin = value; }

        public void SetStartCap(LineCap value) { state.StartCap = value; }

        public void SetEndCap(LineCap value) { state.EndCap = value; }

        public void SetPatternColor(Color value) { state.PatternColor = value; }

        public void SetBackgroundColor(Color value) { state.BackgroundColor = value; }

        public void SetAlignment(Alignment value) { state.Alignment = value; }

        public void SetFontFamily(string value) { state.FontFamily = value; }

        public void SetFontSize(double value) { state.FontSize = value; }

        public void SetFontStyle(FontStyle value) { state.FontStyle = value; }

        public void ApplyStyle(StyleCommand command)
        {
            // A null field in the command leaves the matching setting unchanged, so one command
            // can change just one of dash, visibility and marker size. Example: a command with
            // only Dash set keeps the current visibility.
            state.Dash = command.Dash ?? state.Dash;
            state.DrawingEnabled = command.Visible ?? state.DrawingEnabled;
            state.MarkerSize = command.MarkerSize ?? state.MarkerSize;
        }

        public bool IsDrawingEnabled() { return state.DrawingEnabled; }

        public HighlightMode GetHighlightMode() { return highlightMode; }

        public void SetHighlightMode(HighlightMode value) { highlightMode = value; }

        // Mapping.

        public static PointF ToPointF(Point2D point)
        {
            // A plain conversion with no view or display mapping.
            return new PointF((float)point.X, (float)point.Y);
        }

        private double PixelsPerUnit
        {
            // Horizontal scale only; ToDevice computes the vertical scale separately from the view
            // box height and the device height.
            get { return deviceRectangle.Width / (viewRight - viewLeft); }
        }

        private PointF ToDevice(Point2D local)
        {
            Point2D eye = display.TransformPoint(local);
            // The distance from the view's left edge times pixels per unit, shifted by half a
            // pixel, plus the pan in pixels. Example: view left 0 and 800 units across 800 pixels
            // put eye x 100 at 99.5; a pan of 36 points at 96 pixels per inch adds 48.
            double x = (eye.X - viewLeft) * PixelsPerUnit - 0.5 + panX * deviceSize.Width / 72f;
            // Measured down from the view's top edge, so a larger eye Y lands higher on screen;
            // the pan is subtracted. Example: top 600 and bottom 0 over 600 pixels put eye y 100
            // at 499.5.
            double y = (viewTop - eye.Y) * deviceRectangle.Height / (viewTop - viewBottom) - 0.5 - panY * deviceSize.Height / 72f;
            return new PointF((float)x, (float)y);
        }

        private Matrix LocalToDevice()
        {
            // ToDevice is affine, so the images of the origin and the two unit points fix it. The
            // first pair of entries is where a unit step along local X lands, the second pair is
            // the same for local Y, and the origin's image is the offset, in the order GDI+ Matrix
            // expects.
            PointF origin = ToDevice(Point2D.Origin), unitX = ToDevice(new Point2D(1d, 0d)), unitY = ToDevice(new Point2D(0d, 1d));
            return new Matrix(unitX.X - origin.X, unitX.Y - origin.Y, unitY.X - origin.X, unitY.Y - origin.Y, origin.X, origin.Y);
        }

        /// <summary>
        /// A local length in pixels, at the display transform's horizontal scale.
        /// </summary>
        private float ToPixels(double length)
        {
            // Maps a horizontal local vector of that length through the display transform and
            // measures it, so rotation leaves the result unchanged but scale does not. Example:
            // length 2, display scale 3 and 4 pixels per unit give 24 pixels.
            CoordinateTransform eye = display.TransformVector(new CoordinateTransform(length, 0d));
            return (float)(Math.Sqrt(eye.GetWidth() * eye.GetWidth() + eye.GetHeight() * eye.GetHeight()) * PixelsPerUnit);
        }

        private static Color WithAlpha(Color color, byte alpha)
        {
            // Multiplies the colour's own alpha by the extra alpha over 255, using integer
            // division. Example: colour alpha 128 with extra alpha 128 gives 16384 / 255 = 64.
            return Color.FromArgb(color.A * alpha / 255, color);
        }

        private Pen CreatePen(Color color, byte alpha, float width)
        {
            // Widths under one pixel are raised to 1, so thin or zero widths still show. Dash,
            // join, miter limit and caps come from the current state.
            Pen pen = new Pen(WithAlpha(color, alpha), Math.Max(1f, width));
            pen.DashStyle = state.Dash;
            pen.LineJoin = state.LineJoin;
            pen.MiterLimit = state.MiterLimit;
            pen.StartCap = state.StartCap;
            pen.EndCap = state.EndCap;
            return pen;
        }

        private bool CanDraw(Color color, byte alpha)
        {
            // Refuses to draw when there is no Graphics, when a style command has turned drawing
            // off, or when the colour or the extra alpha would make the result fully transparent.
            return graphics != null && state.DrawingEnabled && color.A != 0 && alpha != 0;
        }

        // Drawing.

        public void Clear(Color color) { graphics?.Clear(color); }

        /// <summary>
        /// Fills the whole device rectangle in the drawing colour.
        /// </summary>
        public void Fill()
        {
            if (CanDraw(state.Color, state.Alpha))
            {
                using (Brush brush = new SolidBrush(WithAlpha(state.Color, state.Alpha)))
                {
                    // Fills in device pixels from the top left corner, without the view box, pan
                    // or display transform.
                    graphics.FillRectangle(brush, new Rectangle(Point.Empty, deviceRectangle.Size));
                }
            }
        }

        public void DrawLine(LineDefinition line)
        {
            if (CanDraw(state.Color, state.Alpha))
            {
                // The line width is in local units and is converted with ToPixels, so lines get
                // thicker as the display transform or the zoom scales up.
                using (Pen pen = CreatePen(state.Color, state.Alpha, ToPixels(state.LineWidth)))
                {
                    graphics.DrawLine(pen, ToDevice(line.Start().Position), ToDevice(line.End().Position));
                }
            }
        }

        /// <summary>
        /// A closed polyline is filled in the drawing colour and outlined in the outline colour;
        /// an open one is stroked in the drawing colour.
        /// </summary>
        public void DrawPolyline(Polyline2 polyline)
        {
            // Points are mapped to device pixels first; fewer than two draws nothing, whether the
            // polyline is open or closed.
            PointF[] points = polyline.GetPoints().Select(ToDevice).ToArray();
            if (points.Length < 2)
            {
                return;
            }
            // An open polyline is only stroked; the fill and outline below apply only to closed
            // ones.
            if (!polyline.IsClosed)
            {
                if (CanDraw(state.Color, state.Alpha))
                {
                    using (Pen pen = CreatePen(state.Color, state.Alpha, ToPixels(state.LineWidth)))
                    {
                        graphics.DrawLines(pen, points);
                    }
                }
                return;
            }
            if (CanDraw(state.Color, state.Alpha))
            {
                using (Brush brush = new SolidBrush(WithAlpha(state.Color, state.Alpha)))
                {
                    graphics.FillPolygon(brush, points);
                }
            }
            if (CanDraw(state.OutlineColor, state.OutlineAlpha))
            {
                // The outline is at least as wide as the converted line width. OutlineWidth is
                // taken as pixels without conversion, so it does not follow the zoom. Example:
                // width 0.5 units at 4 pixels per unit and OutlineWidth 1 give 2 pixels.
                using (Pen pen = CreatePen(state.OutlineColor, state.OutlineAlpha, Math.Max(ToPixels(state.LineWidth), (float)state.OutlineWidth)))
                {
                    graphics.DrawPolygon(pen, points);
                }
            }
        }

        public void DrawArc(Arc2 arc)
        {
            if (CanDraw(state.Color, state.Alpha))
            {
                using (Pen pen = CreatePen(state.Color, state.Alpha, ToPixels(state.LineWidth)))
                {
                    // The arc is stroked as a chain of lines through the points it reports.
                    graphics.DrawLines(pen, arc.GetPoints().Select(ToDevice).ToArray());
                }
            }
        }

        public void DrawMarker(Marker marker)
        {
            if (CanDraw(state.Color, state.Alpha))
            {
                PointF center = ToDevice(marker.Position);
                // Marker size is in device pixels and does not follow the zoom; the circle is
                // centred on the mapped position.
                float size = state.MarkerSize;
                using (Brush brush = new SolidBrush(WithAlpha(state.Color, state.Alpha)))
                {
                    graphics.FillEllipse(brush, center.X - size / 2f, center.Y - size / 2f, size, size);
                }
            }
        }

        /// <summary>
        /// The text's height is the label height times the font size, in local units.
        /// </summary>
        public void DrawText(TextLabel label)
        {
            float pixels = ToPixels(label.GetHeight() * state.FontSize);
            // The negated test skips text under one pixel high and a NaN size alike, as well as
            // empty text.
            if (!CanDraw(state.Color, state.Alpha) || !(pixels >= 1f) || string.IsNullOrEmpty(label.Text))
            {
                return;
            }
            // With GraphicsUnit.Pixel, the font's em size is the computed pixel height.
            using (Font font = new Font(state.FontFamily, pixels, state.FontStyle, GraphicsUnit.Pixel))
            using (StringFormat format = new StringFormat())
            using (Brush brush = new SolidBrush(WithAlpha(state.Color, state.Alpha)))
            {
                int alignment = (int)state.Alignment;
                // The alignment's integer value is split in threes: the remainder picks the
                // horizontal StringAlignment, and the quotient picks the vertical one, with
                // quotients above 1 giving Far. Example: value 5 gives remainder 2, Far, and
                // quotient 1, Center.
                format.Alignment = (StringAlignment)(alignment % 3);
                format.LineAlignment = (StringAlignment)(alignment / 3 == 0 ? 0 : alignment / 3 == 1 ? 1 : 2);
                PointF at = ToDevice(label.Position);
                if (state.BackgroundColor.A != 0)
                {
                    SizeF size = graphics.MeasureString(label.Text, font);
                    using (Brush back = new SolidBrush(state.BackgroundColor))
                    {
                        // The backing box is moved back by half its size for each alignment step,
                        // so it covers the drawn text. A remainder of 0 starts the box at the
                        // point, 1 centres it on the point and 2 ends it there; the quotient does
                        // the same vertically. The box uses the background colour's own alpha.
                        graphics.FillRectangle(back, at.X - size.Width * (alignment % 3) / 2f, at.Y - size.Height * (alignment / 3) / 2f, size.Width, size.Height);
                    }
                }
                graphics.DrawString(label.Text, font, brush, at, format);
            }
        }

        public void DrawImage(Image image, Box2D bounds)
        {
            if (graphics == null || !state.DrawingEnabled)
            {
                return;
            }
            // GDI+ takes three device points for the image's upper left, upper right and lower
            // left corners. The box's maximum Y is its top because Y flips, and any rotation or
            // skew in the display transform carries into the drawn image.
            PointF upperLeft = ToDevice(new Point2D(bounds.GetMinX(), bounds.GetMaxY()));
            PointF upperRight = ToDevice(new Point2D(bounds.GetMaxX(), bounds.GetMaxY()));
            PointF lowerLeft = ToDevice(new Point2D(bounds.GetMinX(), bounds.GetMinY()));
            graphics.DrawImage(image, new PointF[] { upperLeft, upperRight, lowerLeft });
        }

        public void DrawImageSource(ImageSource source, Point2D origin)
        {
            Box2D bounds = new Box2D();
            bounds.SetOrigin(origin);
            // The image's pixel size is divided by 96, so every 96 pixels span one local unit.
            // Example: a 192 by 96 image covers 2 by 1 units.
            bounds.SetSize(new CoordinateTransform(source.GetWidth() / 96d, source.GetHeight() / 96d));
            DrawImage(source.Image, bounds);
        }

        /// <summary>
        /// Draws the items again in a wide translucent pen.
        /// </summary>
        public void DrawHighlight(ItemList items)
        {
            if (graphics == null)
            {
                return;
            }
            // A fixed yellow pen, alpha 96 and 6 pixels wide, traces each item's mapped points. It
            // ignores the drawing state, so it draws even when drawing is turned off; items with
            // fewer than two points are skipped.
            using (Pen pen = new Pen(Color.FromArgb(96, Color.Yellow), 6f))
            {
                foreach (SceneLeaf leaf in items)
                {
                    PointF[] points = leaf.GetItem().GetPoints().Select(ToDevice).ToArray();
                    if (points.Length > 1)
                    {
                        graphics.DrawLines(pen, points);
                    }
                }
            }
        }

        // Grid.

        public void SetGradient(float step, Color fill, Color back, Color fore, bool plain)
        {
            // The step and colours persist across passes until they are set again.
            gridStep = step;
            gridFill = fill;
            gridBack = back;
            gridFore = fore;
        }

        /// <summary>
        /// Fills from the back colour at the top to the fill colour at the bottom, then draws the
        /// grid.
        /// </summary>
        public void DrawSnappedGrid(Point2D origin)
        {
            if (graphics == null)
            {
                return;
            }
            Rectangle area = new Rectangle(Point.Empty, deviceRectangle.Size);
            // A vertical gradient in device pixels; Math.Max keeps its two end points apart when
            // the device height is 0.
            using (Brush brush = new LinearGradientBrush(new Point(0, 0), new Point(0, Math.Max(1, area.Height)), gridBack, gridFill))
            {
                graphics.FillRectangle(brush, area);
            }
            DrawGrid(origin);
        }

        /// <summary>
        /// Lines through the origin every grid step, in the fore colour.
        /// </summary>
        public void DrawGrid(Point2D origin)
        {
            double step = gridStep;
            // Skips the grid when its lines would fall less than 4 pixels apart. The negated test
            // also stops a zero, negative or NaN step, which would otherwise never advance the
            // loops below.
            if (graphics == null || !(step * PixelsPerUnit >= 4d))
            {
                return;
            }
            using (Pen pen = new Pen(gridFore, 1f))
            {
                // Each loop starts at the first line of the origin's lattice at or past the view's
                // left or bottom edge. Example: origin x 0, step 10 and view left 23 give the
                // ceiling of 2.3, which is 3, so the first line is at 30.
                for (double x = origin.X + Math.Ceiling((viewLeft - origin.X) / step) * step; x <= viewRight; x += step)
                {
                    graphics.DrawLine(pen, ToDevice(new Point2D(x, viewBottom)), ToDevice(new Point2D(x, viewTop)));
                }
                for (double y = origin.Y + Math.Ceiling((viewBottom - origin.Y) / step) * step; y <= viewTop; y += step)
                {
                    graphics.DrawLine(pen, ToDevice(new Point2D(viewLeft, y)), ToDevice(new Point2D(viewRight, y)));
                }
            }
        }

        // Bounds, in eye units.

        public void ExtendBounds(GraphicItem item, ref double minX, ref double minY, ref double maxX, ref double maxY)
        {
            foreach (Point2D point in item.GetPoints())
            {
                // Points go through the display transform to eye units before the box is widened.
                // Callers seed the four values, and an item without points leaves them unchanged.
                Extend(display.TransformPoint(point), ref minX, ref minY, ref maxX, ref maxY);
            }
        }

        public void ExtendBounds(ItemList items, ref double minX, ref double minY, ref double maxX, ref double maxY)
        {
            foreach (SceneLeaf leaf in items)
            {
                ExtendBounds(leaf.GetItem(), ref minX, ref minY, ref maxX, ref maxY);
            }
        }

        public void ExtendBounds(Matrix2D matrix, ref double minX, ref double minY, ref double maxX, ref double maxY)
        {
            // Uses the corners the matrix reports, taken through the display transform like item
            // points.
            foreach (Point2D point in matrix.GetCorners())
            {
                Extend(display.TransformPoint(point), ref minX, ref minY, ref maxX, ref maxY);
            }
        }

        private static void Extend(Point2D point, ref double minX, ref double minY, ref double maxX, ref double maxY)
        {
            minX = Math.Min(minX, point.X);
            minY = Math.Min(minY, point.Y);
            maxX = Math.Max(maxX, point.X);
            maxY = Math.Max(maxY, point.Y);
        }

        public void Dispose()
        {
            // Frees the bitmap; a Graphics made by BeginRender is disposed by EndRender, not here.
            buffer?.Dispose();
            buffer = null;
        }
    }
}
