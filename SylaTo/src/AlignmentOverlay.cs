/*
 * Shows alignment points, a highlight for the pressed point, guide lines and guide dots as one
 * overlay in the scene graph, and keeps a hit-region index of the same points in zoom-scaled
 * coordinates. AddGroup and AddPoint each add a render context under child 0 and register hit
 * regions whose cookies are the vertices. RegisterGuide files vertices by Y and X, and
 * RebuildGuides turns each key into a line region across the axis extents. The nested
 * AlignmentTool drags over that shared index: on each cursor move it shows the nearest guides
 * through ShowGuide and stores snap values, which AlignmentTransform then puts into device
 * coordinates. Commit and cancel events come from ink gestures, device triggers and measurements
 * made while the cursor is over a point.
 */
using Apex.CAD.SceneGraph;
using Apex.UI.Input;
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class AlignmentOverlay : EntityContext, IDisposable
{
  private ToolHost host;
  /// <summary>
  /// Hit-region index shared with AlignmentTool through its base constructor; its coordinates are
  /// positions multiplied by zoom, so they must be rescaled whenever zoom changes.
  /// </summary>
  private HitRegionIndex regions;
  /// <summary>
  /// Zoom the regions were last built for; OnTransformationChanged divides the new zoom by it to
  /// get the rescale ratio.
  /// </summary>
  private double zoom;
  /// <summary>
  /// Divided by the view zoom level to give the tool Scale and the minimum size of a pressed
  /// region; for example, 200 at zoom level 4 gives 50.
  /// </summary>
  public const float HandleSize = 200f;
  public const float GuideSize = 400f;
  /// <summary>
  /// Static so that the static CompareDistance can read it; FindPointAt sets it just before
  /// sorting, and every instance shares this one value.
  /// </summary>
  private static Point2D sortOrigin;
  /// <summary>
  /// Keyed by Y; several vertices may share one key. RebuildGuides makes one line per key, and
  /// ShowGuide collects all vertices under a key.
  /// </summary>
  private SortedMultiMap<double, Vertex2D> horizontalGuides = new SortedMultiMap<double, Vertex2D>(false);
  private SortedMultiMap<double, Vertex2D> verticalGuides = new SortedMultiMap<double, Vertex2D>(false);

  public static readonly Color GuideColor = Color.Gray;

  public AlignmentOverlay(ToolHost host)
    : base("alignment-overlay")
  {
    this.host = host;
    this.regions = new HitRegionIndex();
    // The view is set before any points are loaded so that new regions match the current home
    // view.
    this.regions.SetView(this.host.ZoomArea.HomeView);
    this.zoom = this.host.ZoomArea.Zoom;
    // Removed again in Dispose.
    host.ZoomArea.TransformationChanged += new EventHandler(this.OnTransformationChanged);
    // Base modifiers of the whole overlay; HighlightPoint later adds color modifiers to this same
    // list.
    this.Modifiers.Add(ColorModifier.Normal(), LinePatternModifier.Create(KnownLinePattern.Dashed), PenWidthModifier.Create((byte) 128));
    // GetChild indexes throughout depend on this AddChild order: 0 point dots, 1 highlight, 2
    // guide lines, 3 guide dots.
    this.AddChild(new EntityContext("alignment-dots"));
    this.AddChild(new EntityContext("expanded-alignment-dots"));
    // Child 1 draws the highlighted point as expanded dots at a fixed pen scale.
    this.GetChild(1).Modifiers.Add(RenderModeModifier.ExpandedDots, AlphaCommand.Create(128));
    this.GetChild(1).Modifiers.Add(PenWidthModifier.Standard, LinePatternModifier.Create(KnownLinePattern.Continuous), PenScaleModifier.Fixed);
    this.AddChild(new EntityContext("alignment-lines"));
    // Child 2 holds guide lines from ShowGuide; LineColor, LinePattern and ShowLines read and
    // replace its modifiers.
    this.GetChild(2).Modifiers.Add(ColorModifier.Create(AlignmentOverlay.GuideColor), LinePatternModifier.Create(KnownLinePattern.Dashed), new PenScaleModifier(2.0, Space.Device));
    this.AddChild(new EntityContext("alignment-line-dots"));
    this.GetChild(3).Modifiers.Add(RenderModeModifier.LineDots, AlphaCommand.Create(128));
    // Child 3 keeps exactly one VertexGroup at entity index 0, which ShowGuide fills and
    // ClearGuides empties; their casts rely on it.
    this.GetChild(3).Entities.Add(new VertexGroup());
  }

  public Color LineColor
  {
    get
    {
      // The cast assumes a ColorModifier is present; the constructor adds one and the setter
      // replaces it with Set.
      ColorModifier colorModifier = (ColorModifier) this.GetChild(2).Modifiers.Find(typeof (ColorModifier));
      return colorModifier.Color;
    }
    set
    {
      this.GetChild(2).Modifiers.Set(ColorModifier.Create(value));
      this.host.View.Invalidate();
    }
  }

  public KnownLinePattern LinePattern
  {
    get
    {
      LinePatternModifier patternModifier = (LinePatternModifier) this.GetChild(2).Modifiers.Find(typeof (LinePatternModifier));
      return patternModifier.Pattern;
    }
    set
    {
      this.GetChild(2).Modifiers.Set(LinePatternModifier.Create(value));
      this.host.View.Invalidate();
    }
  }

  public bool ShowLines
  {
    get
    {
      // Lines count as shown when no VisibilityModifier is present, so the setter toggles by
      // removing it or setting Hidden.
      return this.GetChild(2).Modifiers.Find(typeof (VisibilityModifier)) == null;
    }
    set
    {
      if (value)
      {
        this.GetChild(2).Modifiers.Remove(typeof (VisibilityModifier));
      }
      else
      {
        this.GetChild(2).Modifiers.Set(VisibilityModifier.Hidden);
      }
      this.host.View.Invalidate();
    }
  }

  public bool ShowDots
  {
    get
    {
      // Same rule as ShowLines, applied to the guide dots in child 3.
      return this.GetChild(3).Modifiers.Find(typeof (VisibilityModifier)) == null;
    }
    set
    {
      if (value)
      {
        this.GetChild(3).Modifiers.Remove(typeof (VisibilityModifier));
      }
      else
      {
        this.GetChild(3).Modifiers.Set(VisibilityModifier.Hidden);
      }
      this.host.View.Invalidate();
    }
  }

  private void OnTransformationChanged(object sender, EventArgs e)
  {
    // The view is refreshed on every transformation, but regions are rescaled only when zoom
    // actually changed.
    this.regions.SetView(this.host.ZoomArea.HomeView);
    double newZoom = this.host.ZoomArea.Zoom;
    if (newZoom == this.zoom)
      return;
    // Ratio of new to old zoom; going from 2 to 3 gives 1.5, so a stored coordinate of position×2
    // becomes position×3.
    float scale = (float) (newZoom / this.zoom);
    this.regions.Rescale(scale);
    this.zoom = newZoom;
  }

  public void AddGroup(VertexGroup points, int styleIndex)
  {
    // An empty group adds neither a context nor regions.
    if (points.IsEmpty())
      return;
    // ProjectGroup is lazy, so zoom is read when LoadPoints starts enumerating; each region's
    // cookie is its vertex.
    this.regions.LoadPoints(0.5f, this.ProjectGroup(points));
    if (styleIndex >= 0)
    {
      EntityContext context = new EntityContext(this.CreateStyle(styleIndex), points, ChildGraphSortOrder.Unsorted);
      this.GetChild(0).AddChild(context);
    }
    else
    {
      // A negative style index still adds the context, but hidden, so its points stay in
      // EnumeratePoints and hit testing without being drawn.
      EntityContext context = new EntityContext(new EntityStyle(), points, ChildGraphSortOrder.Unsorted);
      context.Modifiers.Set(VisibilityModifier.Hidden);
      this.GetChild(0).AddChild(context);
    }
  }

  public RectangularRegion AddPoint(Vertex2D point, int styleIndex)
  {
    EntityContext graph;
    if (styleIndex >= 0)
    {
      graph = new EntityContext(this.CreateStyle(styleIndex), point, ChildGraphSortOrder.Unsorted);
      this.GetChild(0).AddChild(graph);
    }
    else
    {
      graph = new EntityContext(new EntityStyle(), point, ChildGraphSortOrder.Unsorted);
      graph.Modifiers.Set(VisibilityModifier.Hidden);
      this.GetChild(0).AddChild(graph);
    }
    Point2D position = point.Position;
    // Same projection as ProjectGroup: the position is multiplied by zoom, then converted to
    // PointF.
    PointF screenPoint = RenderTarget.ToPointF(position.Scale(this.zoom));
    // The region is returned so the caller can keep it; its cookie is the vertex.
    return this.regions.AddPoint(screenPoint, 0.0f, point);
  }

  public void RegisterGuide(Vertex2D point)
  {
    // The horizontal guide through a vertex lies at its Y and the vertical one at its X.
    this.horizontalGuides.Add(point.Y, point);
    this.verticalGuides.Add(point.X, point);
  }

  internal void RebuildGuides()
  {
    double factor = this.zoom;
    double left;
    double top;
    double right;
    double bottom;
    // Axis extents come in drawing units and are multiplied by zoom to match the coordinate space
    // of the regions.
    this.host.View.DrawingEntity.Transformations.GetAxisPositions(out left, out top, out right, out bottom);
    left *= factor;
    top *= factor;
    right *= factor;
    bottom *= factor;
    // Line regions are cleared first so repeated rebuilds do not stack duplicate lines.
    this.regions.ClearLines();
    foreach (double key in this.horizontalGuides.Keys)
    {
      // The cookie keeps the unscaled key; OnCursorMove reads it back, while the line endpoints
      // are scaled.
      GuideLine guide = new GuideLine(GuideOrientation.Horizontal, key);
      double y = key * factor;
      PointF start = RenderTarget.ToPointF(new Point2D(left, y));
      PointF end = RenderTarget.ToPointF(new Point2D(right, y));
      this.regions.AddLine(start, end, 0.0f, guide);
    }
    foreach (double key in this.verticalGuides.Keys)
    {
      GuideLine guide = new GuideLine(GuideOrientation.Vertical, key);
      double x = key * factor;
      // Vertical guides run from bottom to top at the scaled X.
      PointF start = RenderTarget.ToPointF(new Point2D(x, bottom));
      PointF end = RenderTarget.ToPointF(new Point2D(x, top));
      this.regions.AddLine(start, end, 0.0f, guide);
    }
    // Pack runs once, after all lines have been added.
    this.regions.Pack();
  }

  private IEnumerable<KeyValuePair<PointF, object>> ProjectGroup(VertexGroup group)
  {
    double factor = this.zoom;
    foreach (Vertex2D point in group)
    {
      Point2D position = point.Position;
      yield return new KeyValuePair<PointF, object>(RenderTarget.ToPointF(position.Scale(factor)), point);
    }
  }

  public override void Clear()
  {
    // Empties point contexts, the highlight, the overlay's own entities (the anchor line from
    // mouse-down), the shown guides, both guide maps and finally all regions.
    this.GetChild(0).Clear();
    this.GetChild(1).Clear();
    this.GetChild(1).Entities.Clear();
    this.Entities.Clear();
    this.ClearGuides();
    this.horizontalGuides.Clear();
    this.verticalGuides.Clear();
    this.regions.Clear();
  }

  public Vertex2D FindPointAt(Point2D displayPoint, CoordinateTransform options)
  {
    List<Vertex2D> pointList = new List<Vertex2D>();
    foreach (Vertex2D point in this.EnumeratePoints())
    {
      // The point lying exactly at displayPoint is skipped; other points are kept when IsNear
      // accepts them under options.
      if (!PointTests.AreEqual(point.Position, displayPoint) && PointTests.IsNear(displayPoint, options, point.Position))
        pointList.Add(point);
    }
    // Must be set before Sort, because the comparer reads only this static field.
    AlignmentOverlay.sortOrigin = displayPoint;
    pointList.Sort(new Comparison<Vertex2D>(AlignmentOverlay.CompareDistance));
    // Returns null when no point qualifies, otherwise the nearest one; List.Sort is unstable, so
    // which of two equally distant points comes first is not fixed.
    if (pointList.Count == 0)
      return null;
    return pointList[0];
  }

  public void ShowOverlay()
  {
    // Pen scale is the horizontal unit in pixels times 0.03125; a unit of 64 pixels gives 2. It is
    // reset on every call, even when the overlay is already shown.
    this.Modifiers.Set(new PenScaleModifier(this.host.View.HorizontalUnitInPixels * 0.0625f * 0.5f));
    // Guards against adding the overlay to the scene twice.
    if (this.host.Scene.Contains(this))
      return;
    this.host.Scene.AddChild(this);
  }

  public void HideOverlay()
  {
    EntityContext scene = this.host.Scene;
    if (!scene.Contains(this))
      return;
    scene.RemoveChild(this);
  }

  private static int CompareDistance(Vertex2D first, Vertex2D second)
  {
    // Orders by plain distance from sortOrigin, nearest first.
    double firstDistance = AlignmentOverlay.sortOrigin.DistanceTo(first.Position);
    double secondDistance = AlignmentOverlay.sortOrigin.DistanceTo(second.Position);
    if (firstDistance < secondDistance)
      return -1;
    if (firstDistance > secondDistance)
      return 1;
    return 0;
  }

  /// <summary>
  /// Each child of the dots context holds as its first entity a VertexGroup (AddGroup) or a single
  /// vertex (AddPoint).
  /// </summary>
  private IEnumerable<Vertex2D> EnumeratePoints()
  {
    foreach (EntityContext context in this.GetChild(0))
    {
      GraphicItem entity = context.Entities.GetAt(0);
      // A first entity that is not a VertexGroup is cast to Vertex2D and wrapped in a one-element
      // array, so both kinds yield vertices.
      foreach (Vertex2D point in entity as VertexGroup ?? (IEnumerable<Vertex2D>) new Vertex2D[] { (Vertex2D) entity })
        yield return point;
    }
  }

  private void HighlightPoint(Vertex2D point)
  {
    // The point is drawn in child 1; vertical anchors then give the overlay alternate colors, and
    // every other point gives normal colors.
    this.GetChild(1).Entities.Add(point);
    AlignmentAnchor anchor = point as AlignmentAnchor;
    if (anchor != null && anchor.Orientation == DimensionOrientation.Vertical)
    {
      this.Modifiers.Add(ColorCommand.Alternate(), ColorModifier.Alternate());
      return;
    }
    this.Modifiers.Add(ColorCommand.Normal(), ColorModifier.Normal());
  }

  private void ClearHighlight()
  {
    // Only the highlight entities are removed; the color modifiers added by HighlightPoint stay on
    // the overlay.
    this.GetChild(1).Entities.Clear();
  }

  public AlignmentOverlay.AlignmentTool CreateTool()
  {
    return new AlignmentOverlay.AlignmentTool(this, this.host);
  }

  public void ShowGuide(GuideLine guide)
  {
    double left;
    double top;
    double right;
    double bottom;
    this.host.View.DrawingEntity.Transformations.GetAxisPositions(out left, out top, out right, out bottom);
    LineDefinition line;
    SortedMultiMap<double, Vertex2D> guides;
    if (guide.Orientation == GuideOrientation.Vertical)
    {
      // Endpoints here stay in unscaled drawing units, unlike RebuildGuides, which multiplies them
      // by zoom.
      line = new LineDefinition(guide.Value, bottom, guide.Value, top);
      guides = this.verticalGuides;
    }
    else
    {
      line = new LineDefinition(left, guide.Value, right, guide.Value);
      guides = this.horizontalGuides;
    }
    this.GetChild(2).Entities.Add(line);
    VertexGroup group = (VertexGroup) this.GetChild(3).Entities.GetAt(0);
    // Dots mark every vertex registered under exactly this key.
    foreach (Vertex2D point in guides.GetValues(guide.Value))
      group.Add(point);
  }

  public void ClearGuides()
  {
    this.GetChild(2).Entities.Clear();
    ((VertexGroup) this.GetChild(3).Entities.GetAt(0)).Clear();
  }

  private EntityStyle CreateStyle(int styleIndex)
  {
    EntityStyle style = new EntityStyle();
    style.Add(RenderModeModifier.Dots, AlphaCommand.Create(120), PenWidthModifier.Standard);
    style.Add(LinePatternModifier.Create(KnownLinePattern.Continuous), PenScaleModifier.Fixed);
    // Style index 0 gets normal colors; any other non-negative index gets alternate colors.
    if (styleIndex == 0)
      style.Add(ColorModifier.Normal(), ColorCommand.Normal());
    else
      style.Add(ColorModifier.Alternate(), ColorCommand.Alternate());
    return style;
  }

  public void Dispose()
  {
    // Both parts are nulled after release, so a second Dispose does nothing.
    if (this.host != null)
    {
      ZoomArea zoomArea = this.host.ZoomArea;
      if (zoomArea != null)
        zoomArea.TransformationChanged -= new EventHandler(this.OnTransformationChanged);
      this.host = null;
    }
    if (this.regions == null)
      return;
    this.regions.Dispose();
    this.regions = null;
  }

  public sealed class AlignmentTool : DragBehavior, IInputDeviceControl, IViewAttachedBehavior, IDeviceInputHandler, IInkInputHandler
  {
    /// <summary>
    /// Vertex under the cursor at ink cursor-down; the next system gesture reads it and sets it to
    /// null.
    /// </summary>
    private Vertex2D pendingItem;
    /// <summary>
    /// Set by a Tap gesture so that the next stroke alone is passed to the default ink handler.
    /// </summary>
    private bool tapArmed;
    public readonly AlignmentOverlay Owner;
    private readonly ToolHost host;

    public Vertex2D HoverItem { get; private set; }

    public bool IsHoverArmed { get; private set; }

    public event EventHandler<PendingEventArgs> Committed;

    public event EventHandler<PendingEventArgs> Cancelled;

    /// <summary>
    /// NaN means no snap on that axis; set in OnCursorMove, reset by a placement without a region,
    /// and read by AlignmentTransform.
    /// </summary>
    private double snapX = double.NaN;
    private double snapY = double.NaN;

    /// <summary>
    /// The base drags over the owner's region index, so hits return the cookies set by AddGroup,
    /// AddPoint and RebuildGuides.
    /// </summary>
    public AlignmentTool(AlignmentOverlay owner, ToolHost host)
      : base(owner.regions, HandleSize, true)
    {
      this.Owner = owner;
      this.host = host;
    }

    public override void OnAttach(InputProcessing input)
    {
      base.OnAttach(input);
      this.InputController.Placement += new EventHandler<PlacementEventArgs>(this.OnInputControllerPlacement);
    }

    public override void OnDetach(InputProcessing input)
    {
      this.InputController.Placement -= new EventHandler<PlacementEventArgs>(this.OnInputControllerPlacement);
      base.OnDetach(input);
    }

    private void OnInputControllerPlacement(object sender, PlacementEventArgs e)
    {
      // A placement on a region keeps the current snaps; only a placement with no region clears
      // them.
      if (e.Region != null)
        return;
      this.snapY = double.NaN;
      this.snapX = double.NaN;
    }

    bool IInputDeviceControl.OnKeyPress(IInputProcessingElement source, Apex.Disto.KeyPressEventArgs e)
    {
      return false;
    }

    bool IInputDeviceControl.OnMeasured(IInputProcessingElement source, Apex.Disto.MeasuredEventArgs e)
    {
      // Commits only for Key3, while over a point and while the serial link awaits no response; it
      // returns false in every case.
      Vertex2D reference = this.PointOverConstrainedPoint as Vertex2D;
      this.IsHoverArmed = reference != null;
      if (this.IsHoverArmed && e.Key == Apex.Disto.DeviceKey.Key3 && !this.host.Serial.ExpectingResponse)
        this.OnCommitted(new PendingEventArgs(reference));
      return false;
    }

    void IViewAttachedBehavior.OnAttach(InputProcessing input)
    {
      this.OnAttach(input);
      ToolHost toolHost = (ToolHost) input.Host;
      toolHost.View.ZoomChanged += new EventHandler(this.OnZoomTransformationChanged);
      // Scale shrinks as zoom grows; HandleSize 200 at zoom level 2 gives 100.
      this.Scale = HandleSize / toolHost.View.ZoomLevel;
    }

    void IViewAttachedBehavior.OnDetach(InputProcessing input)
    {
      ((ToolHost) input.Host).View.ZoomChanged -= new EventHandler(this.OnZoomTransformationChanged);
      this.OnDetach(input);
    }

    private void OnZoomTransformationChanged(object sender, EventArgs e)
    {
      this.Scale = HandleSize / ((CanvasView) sender).ZoomLevel;
    }

    private void OnCancelled(PendingEventArgs e)
    {
      this.Cancelled?.Invoke(this, e);
    }

    private void OnCommitted(PendingEventArgs e)
    {
      this.Committed?.Invoke(this, e);
    }

    protected override void OnCursorMove(CursorMoveEventArgs e)
    {
      // The cursor is compared in device coordinates against each guide's unscaled value.
      Point2D deviceCoords = this.host.View.ToDeviceCoords(e.Point);
      GuideLine vertical = default (GuideLine);
      GuideLine horizontal = default (GuideLine);
      double verticalDistance = double.PositiveInfinity;
      double horizontalDistance = double.PositiveInfinity;
      // Only line-segment regions count; the nearest guide on each axis is found separately.
      foreach (CanvasRegion canvasRegion in this.EnumeratePossibleRegions())
      {
        if (canvasRegion.Type == InputRegionType.LineSegment)
        {
          GuideLine guide = (GuideLine) canvasRegion.Cookie;
          if (guide.Orientation == GuideOrientation.Vertical)
          {
            double distance = Math.Abs(deviceCoords.X - guide.Value);
            if (distance < verticalDistance)
            {
              vertical = guide;
              verticalDistance = distance;
            }
          }
          else
          {
            double distance = Math.Abs(deviceCoords.Y - guide.Value);
            if (distance < horizontalDistance)
            {
              horizontal = guide;
              horizontalDistance = distance;
            }
          }
        }
      }
      // Guides are cleared and snaps reset on every move before the nearest ones are shown again,
      // so at most one guide per axis stays displayed.
      this.Owner.ClearGuides();
      this.snapY = double.NaN;
      this.snapX = double.NaN;
      if (horizontal.Orientation == GuideOrientation.Horizontal)
      {
        this.Owner.ShowGuide(horizontal);
        this.snapY = horizontal.Value;
      }
      if (vertical.Orientation == GuideOrientation.Vertical)
      {
        this.Owner.ShowGuide(vertical);
        this.snapX = vertical.Value;
      }
      this.host.View.Invalidate();
      base.OnCursorMove(e);
    }

    protected override CanvasRegion HitTest(System.Drawing.Point point, IEnumerable<CanvasRegion> regions)
    {
      System.Drawing.Point[] points = new System.Drawing.Point[1]
      {
        point
      };
      // The hit point is moved to device space before it is compared with region extents.
      this.InputController.WorldToDevice.TransformPoints(points);
      RectangularRegion captured = this.Cursor as RectangularRegion;
      // A captured region that is still active and still holds the point wins outright, so a
      // pressed point stays selected.
      if (captured != null && this.InputController.IsActive(captured) && captured.ContainsPoint(points[0]))
        return captured;
      double bestDistance = double.PositiveInfinity;
      int bestPriority = 0;
      CanvasRegion best = null;
      foreach (CanvasRegion region in regions)
      {
        // Guide lines are never returned here; only point regions can be hit.
        if (region.Type != InputRegionType.LineSegment)
        {
          AlignmentAnchor anchor = region.Cookie as AlignmentAnchor;
          int priority;
          // Higher priority wins regardless of distance, and at equal priority the smaller squared
          // distance wins; an anchor with priority 90 at distance 100 beats a plain vertex
          // (priority 80) at distance 4.
          if (anchor == null)
            priority = 80;
          else
            priority = anchor.Priority;
          // The cast assumes every non-line region is a RectangularRegion.
          PointF anyPointInExtent = ((RectangularRegion) region).GetAnyPointInExtent();
          float dx = anyPointInExtent.X - points[0].X;
          float dy = anyPointInExtent.Y - points[0].Y;
          double distance = (double) dx * (double) dx + (double) dy * (double) dy;
          if (priority > bestPriority)
          {
            bestPriority = priority;
            best = region;
            bestDistance = distance;
          }
          else if (priority == bestPriority && distance < bestDistance)
          {
            bestDistance = distance;
            best = region;
          }
        }
      }
      return best;
    }

    protected override void OnRegionMouseDown(RegionMouseEventArgs e)
    {
      if (e.RegionHit.Invalid)
        return;
      if (e.RegionHit.Type == InputRegionType.Circle)
      {
        Vertex2D point = e.RegionHit.Cookie as Vertex2D;
        if (point != null)
        {
          AlignmentAnchor anchor = point as AlignmentAnchor;
          // Anchors limited to one orientation show a line through the point along LineDirection;
          // mouse-up clears it again.
          if (anchor != null && anchor.Orientation != DimensionOrientation.Both)
          {
            LineDefinition line = new LineDefinition(point, anchor.LineDirection);
            this.Owner.Entities.Add(line);
          }
          ((RectangularRegion) e.RegionHit).SetMinimumPixelDimension(HandleSize / this.Owner.host.View.ZoomLevel);
          this.InputController.Refresh();
          this.Owner.HighlightPoint(point);
          this.Owner.host.View.Invalidate();
        }
      }
      base.OnRegionMouseDown(e);
    }

    protected override void OnRegionMouseUp(RegionMouseEventArgs e)
    {
      RectangularRegion region = e.RegionHit as RectangularRegion;
      if (region != null)
      {
        // Removes the anchor line and the highlight before the region is shrunk back.
        this.Owner.Entities.Clear();
        this.Owner.ClearHighlight();
        this.Owner.host.View.Invalidate();
        if (this.InputController.IsActive(region))
        {
          region.SetMinimumPixelDimension(0.0f);
          this.InputController.Refresh();
        }
      }
      base.OnRegionMouseUp(e);
    }

    public bool OnCursorDown(InkInputDevice device, Microsoft.Ink.InkCollectorCursorDownEventArgs e)
    {
      // Remembered for the gesture that follows the cursor-down.
      this.pendingItem = this.PointOverConstrainedPoint as Vertex2D;
      return false;
    }

    public bool OnCursorInRange(InkInputDevice device, Microsoft.Ink.InkCollectorCursorInRangeEventArgs e)
    {
      return false;
    }

    public bool OnCursorOutOfRange(InkInputDevice device, Microsoft.Ink.InkCollectorCursorOutOfRangeEventArgs e)
    {
      return false;
    }

    public bool OnStroke(InkInputDevice device, Microsoft.Ink.InkCollectorStrokeEventArgs e)
    {
      if (this.tapArmed)
      {
        this.tapArmed = false;
        // Passes just this one stroke on and disarms at once.
        return DefaultInkHandler.Instance.OnStroke(device, e);
      }
      return false;
    }

    public bool OnGesture(InkInputDevice device, Microsoft.Ink.InkCollectorGestureEventArgs e)
    {
      return false;
    }

    public bool OnSystemGesture(InkInputDevice device, Microsoft.Ink.InkCollectorSystemGestureEventArgs e)
    {
      Vertex2D reference = this.pendingItem;
      switch (e.Id)
      {
        // Tap over a point raises Cancelled, and the handler's Cancel flag becomes the result, so
        // a handler can mark the tap as handled.
        case Microsoft.Ink.SystemGesture.Tap:
          this.tapArmed = true;
          this.pendingItem = null;
          this.IsHoverArmed = reference != null;
          if (this.IsHoverArmed)
          {
            PendingEventArgs pending = new PendingEventArgs(reference);
            this.OnCancelled(pending);
            return pending.Cancel;
          }
          return false;
        // Drag over a point raises Committed instead.
        case Microsoft.Ink.SystemGesture.Drag:
          this.tapArmed = false;
          this.pendingItem = null;
          this.IsHoverArmed = reference != null;
          if (this.IsHoverArmed)
            this.OnCommitted(new PendingEventArgs(reference));
          return false;
        default:
          // Other gestures disarm the tap but leave pendingItem set.
          this.tapArmed = false;
          return false;
      }
    }

    public bool OnDeviceKey(IInputSource source, DeviceKeyEventArgs e)
    {
      return false;
    }

    public bool OnDeviceConnected(IInputSource source, EventArgs e)
    {
      return false;
    }

    public bool OnDeviceTrigger(IInputSource source, EventArgs e)
    {
      // Same check as OnMeasured, but without the key test.
      Vertex2D reference = this.PointOverConstrainedPoint as Vertex2D;
      this.IsHoverArmed = reference != null;
      if (this.IsHoverArmed && !this.host.Serial.ExpectingResponse)
        this.OnCommitted(new PendingEventArgs(reference));
      return false;
    }

    public bool OnDeviceValue(IInputSource source, DeviceValueEventArgs e)
    {
      return false;
    }

    public bool OnDeviceDisconnected(IInputSource source, EventArgs e)
    {
      return false;
    }

    public bool OnDeviceIdle(IInputSource source, EventArgs e)
    {
      return false;
    }

    public bool OnDeviceButton(IInputSource source, DeviceButtonEventArgs e)
    {
      return false;
    }

    public ViewDecorator CreateSnapTransform()
    {
      return new AlignmentOverlay.AlignmentTool.AlignmentTransform(this, null);
    }

    private sealed class AlignmentTransform : ViewDecorator
    {
      private readonly AlignmentOverlay.AlignmentTool tool;

      public AlignmentTransform(AlignmentOverlay.AlignmentTool tool, ViewDecorator decorated)
        : base(decorated)
      {
        this.tool = tool;
      }

      public override Point2D ToDeviceCoords(Point2D point)
      {
        // While no point region is under the cursor, snapped axes replace the raw coordinates; for
        // example, (12.3, 45.6) with snapY 40 gives (12.3, 40). Over a point, that point's
        // position is returned instead.
        if (!(this.tool.Cursor is RectangularRegion))
        {
          Point2D deviceCoords = this.InstanceBeingDecorated.ToDeviceCoords(point);
          if (!double.IsNaN(this.tool.snapY))
            deviceCoords = new Point2D(deviceCoords.X, this.tool.snapY);
          if (!double.IsNaN(this.tool.snapX))
            deviceCoords = new Point2D(this.tool.snapX, deviceCoords.Y);
          return deviceCoords;
        }
        return ((Vertex2D) this.tool.PointOverConstrainedPoint).Position;
      }
    }
  }
}
