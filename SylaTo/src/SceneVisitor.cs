/*
 * Base class for walking a scene graph by double dispatch: each node's Accept calls the matching
 * Visit method here. Only VisitEntity does work by default, visiting an entity's own leaves before
 * its child entities, depth first. Block references and viewports are walked as entities and image
 * blocks as images. Every other method is an empty hook for subclasses to override.
 */
using System.Drawing.Drawing2D;
using Apex.CAD;
using Apex.CAD.SceneGraph;

/// <summary>
/// Walks a scene graph. Each node calls the method for its kind; the defaults descend into
/// entities and ignore everything else.
/// </summary>
public abstract class SceneVisitor
{
    public virtual void VisitEntity(EntityContext entity)
    {
        // Leaves come first, then children in index order; an override that skips the base call
        // stops descent below that node.
        foreach (SceneLeaf leaf in entity.GetItems())
        {
            leaf.Accept(this);
        }
        for (int index = 0; index < entity.Count; index++)
        {
            entity.GetChild(index).Accept(this);
        }
    }

    public virtual void VisitLeaf(SceneLeaf leaf) { }

    /// <summary>
    /// Passing block references and viewports to VisitEntity makes their contents visited too, so
    /// overriding VisitEntity affects them as well.
    /// </summary>
    public virtual void VisitBlockReference(BlockReference block) { this.VisitEntity(block); }

    public virtual void VisitViewport(ViewportNode viewport) { this.VisitEntity(viewport); }

    public virtual void VisitFillRegion(FillRegion region) { }

    public virtual void VisitImage(PictureNode picture) { }

    /// <summary>
    /// Routes image blocks through VisitImage, so one override covers both.
    /// </summary>
    public virtual void VisitImageBlock(ImageBlock block) { this.VisitImage(block); }

    public virtual void VisitClipPath(GraphicsPath path) { }

    public virtual void VisitSpace(SpaceCommand command) { }

    /// <summary>
    /// Modifier commands do nothing by default.
    /// </summary>
    public virtual void VisitColor(ColorCommand command) { }

    public virtual void VisitAlpha(AlphaCommand command) { }

    public virtual void VisitFillColor(ColorSetting setting) { }

    public virtual void VisitVisibility(VisibilityCommand command) { }

    public virtual void VisitOutlineColor(OutlineColorCommand command) { }

    public virtual void VisitOutlineAlpha(OutlineAlphaCommand command) { }

    public virtual void VisitOutlineWidth(OutlineWidthCommand command) { }

    public virtual void VisitLineWidth(LineWidthCommand command) { }

    public virtual void VisitMiterLimit(MiterLimitCommand command) { }

    public virtual void VisitQuality(RenderQuality quality) { }

    public virtual void VisitTextAlignment(TextAlignmentCommand command) { }

    public virtual void VisitFont(FontCommand command) { }

    public virtual void VisitPatternColor(PatternColorCommand command) { }

    public virtual void VisitStyle(StyleCommand command) { }

    public virtual void VisitPan(PanCommand command) { }

    public virtual void VisitReferenceAlignment(ReferenceAlignmentCommand command) { }

    public virtual void VisitTransformMode(TransformModeCommand command) { }

    public virtual void VisitLineJoin(LineJoinCommand command) { }

    public virtual void VisitStartCap(StartCapCommand command) { }

    public virtual void VisitEndCap(EndCapCommand command) { }

    public virtual void VisitScope<T>(ScopeCommand<T> command) { }
}
