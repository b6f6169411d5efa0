using System.Collections.Generic;
using Apex.CAD.SceneGraph;

/// <summary>
/// Something drawable that an entity context holds: a geometry, a text, a marker or a group of
/// vertices.
/// </summary>
[System.Serializable]
public abstract class GraphicItem
{
    /// <summary>
    /// The points that bound the item and that hit tests measure against.
    /// </summary>
    public abstract IEnumerable<Point2D> GetPoints();

    /// <summary>
    /// The items the renderer draws for this one; most items draw themselves.
    /// </summary>
    public virtual IEnumerable<GraphicItem> GetDrawnItems()
    {
        yield return this;
    }
}
