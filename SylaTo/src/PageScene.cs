/*
 * Builds a scene graph for one sketch page. The constructor sorts the visible entities into four
 * child contexts under Root, each with its own colour, outline and font modifiers: area
 * boundaries, plain entities, closed outlines and texts. Line entities become CAD lines,
 * remembered with their entity index, and WriteBack later replaces those entities with the lines'
 * current geometry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Apex.CAD;
using Apex.CAD.SceneGraph;
using SylaTo;

/// <summary>
/// The scene of a sketch page: area boundaries outlined, the other entities stroked (closed
/// polylines outlined without a fill), texts and labels as text. Entities on hidden layers are left out. Line entities are shown as CAD lines,
/// which WriteBack puts into the page again.
/// </summary>
internal sealed class PageScene
{
    private readonly SketchPage page;

    /// <summary>
    /// Pairs of entity index and the CAD line shown for that entity; the index is where WriteBack
    /// puts the line back.
    /// </summary>
    private readonly List<KeyValuePair<int, CadLine>> lines = new List<KeyValuePair<int, CadLine>>();

    public readonly EntityContext Root = new EntityContext("page");

    public PageScene(SketchDocument document, SketchPage page)
    {
        this.page = page;
        SketchPage2 source = page.Source;
        // Indexes into the page's entity list of the polylines that bound areas, so those
        // polylines get the area style.
        HashSet<int> boundaries = new HashSet<int>();
        foreach (Area area in source.Areas)
        {
            boundaries.Add(area.boundaryPolylineIndex);
        }
        EntityContext areas = new EntityContext("areas");
        // Areas get no fill, a black outline and outline width 2; closed outlines below get the
        // same colours but the default width.
        areas.Modifiers.Add(new ColorCommand(Color.Transparent), new OutlineColorCommand(Color.Black), new OutlineWidthCommand(2d));
        EntityContext entities = new EntityContext("entities");
        entities.Modifiers.Add(new ColorCommand(Color.Black));
        EntityContext outlines = new EntityContext("outlines");
        outlines.Modifiers.Add(new ColorCommand(Color.Transparent), new OutlineColorCommand(Color.Black));
        EntityContext texts = new EntityContext("texts");
        texts.Modifiers.Add(new ColorCommand(Color.Black), new FontCommand("Arial", 1d, GraphicsUnit.World, FontStyle.Regular), new TextAlignmentCommand(Alignment.BottomLeft));
        for (int index = 0; index < source.Entities.Count; index++)
        {
            AxfEntity entity = source.Entities[index];
            // Skipped entities are neither drawn nor recorded, so WriteBack leaves them as they
            // are.
            if (document.Layers().IsHidden(entity.Layer))
            {
                continue;
            }
            LineSnapshot line = entity as LineSnapshot;
            if (line != null)
            {
                CadLine cad = new CadLine(new LineDefinition(line.a.X, line.a.Y, line.b.X, line.b.Y));
                cad.CadEntity = line;
                lines.Add(new KeyValuePair<int, CadLine>(index, cad));
                // Lines always go into the plain entities context, even when their index is an
                // area boundary.
                entities.Entities.Add(cad.Definition());
                continue;
            }
            GraphicItem item = Convert(entity);
            if (item != null)
            {
                // Choice order: an area boundary wins, then text labels, then closed polylines,
                // then everything else.
                Polyline2 shape = item as Polyline2;
                (boundaries.Contains(index) ? areas : item is TextLabel ? texts : shape != null && shape.IsClosed ? outlines : entities).Entities.Add(item);
            }
        }
        // Page labels are added to the texts without any layer check.
        foreach (SketchLabel label in source.Text)
        {
            TextLabel text = new TextLabel(label.Text, label.Position.X, label.Position.Y);
            text.SetHeight((float)label.TextSize);
            texts.Entities.Add(text);
        }
        Root.AddChild(areas);
        Root.AddChild(entities);
        Root.AddChild(outlines);
        Root.AddChild(texts);
    }

    private static Point2D ToPoint(AxfVertex vertex)
    {
        return new Point2D(vertex.X, vertex.Y);
    }

    private static GraphicItem Convert(AxfEntity entity)
    {
        AxfPolyline polyline = entity as AxfPolyline;
        if (polyline != null)
        {
            return new Polyline2(polyline.Vertices.ConvertAll(ToPoint).ToArray(), polyline.Closed);
        }
        AxfArc arc = entity as AxfArc;
        if (arc != null)
        {
            // The sweep wraps past 360: start 350 and end 10 give (10 - 350 + 360) % 360 = 20,
            // while equal angles give 0, which is drawn as a full 360.
            double sweep = (arc.EndAngle - arc.StartAngle + 360d) % 360d;
            return new Arc2(ToPoint(arc.Center), arc.Radius, Angle.FromDegrees(arc.StartAngle), Angle.FromDegrees(sweep == 0d ? 360d : sweep));
        }
        AxfCircle circle = entity as AxfCircle;
        if (circle != null)
        {
            return new Arc2(ToPoint(circle.Center), circle.Radius, Angle.Zero, Angle.FromDegrees(360d));
        }
        AxfText text = entity as AxfText;
        if (text != null)
        {
            TextLabel label = new TextLabel(text.Text, text.Position.X, text.Position.Y);
            label.SetHeight((float)text.Height);
            return label;
        }
        AxfPoint point = entity as AxfPoint;
        if (point != null)
        {
            return new Marker(ToPoint(point.Position));
        }
        // Entity kinds not matched here get null and are left out of the scene.
        return null;
    }

    /// <summary>
    /// Writes the shown CAD lines back into the page's entities.
    /// </summary>
    public void WriteBack()
    {
        foreach (KeyValuePair<int, CadLine> line in lines)
        {
            // Replaces by index, so this relies on the entity list keeping its order and length
            // between building the scene and writing back.
            page.Source.Entities[line.Key] = line.Value.BuildGeometry(CoordinateTransform.One);
        }
    }
}
