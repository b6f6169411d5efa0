using System.Collections;
using System.Collections.Generic;
using Apex.CAD.SceneGraph;

/// <summary>
/// A named group of the scene graph: its own graphic items, the style settings it applies to them
/// and to its children, and its child groups.
/// </summary>
[System.Serializable]
public class EntityContext : RenderContext
{
    private readonly List<EntityContext> children = new List<EntityContext>();

    private RenderContext cache;

    public readonly string Name;

    public readonly ModifierList Modifiers = new ModifierList();

    public readonly EntityList Entities = new EntityList();

    public EntityContext(string name)
    {
        Name = name;
    }

    public EntityContext(EntityStyle style, GraphicItem item, ChildGraphSortOrder order)
    {
        Modifiers.AddRange(style);
        Entities.Add(item);
    }

    public int Count
    {
        get { return children.Count; }
    }

    public EntityContext GetChild(int index)
    {
        return children[index];
    }

    public void AddChild(EntityContext child)
    {
        children.Add(child);
    }

    public void RemoveChild(EntityContext child)
    {
        children.Remove(child);
    }

    public bool Contains(EntityContext child)
    {
        return children.Contains(child);
    }

    /// <summary>
    /// Removes the child groups; the entity's own items stay.
    /// </summary>
    public virtual void Clear()
    {
        children.Clear();
    }

    public EntityAttributes GetAttributes()
    {
        return new EntityAttributes(Modifiers);
    }

    /// <summary>
    /// One leaf for each item drawn: a group of vertices draws a marker for each vertex.
    /// </summary>
    public ItemList GetItems()
    {
        ItemList items = new ItemList();
        foreach (GraphicItem entity in Entities)
        {
            foreach (GraphicItem drawn in entity.GetDrawnItems())
            {
                items.Add(new SceneLeaf(drawn));
            }
        }
        return items;
    }

    /// <summary>
    /// A prepared drawing that replaces the items when set.
    /// </summary>
    public RenderContext GetCache()
    {
        return cache;
    }

    public void SetCache(RenderContext value)
    {
        cache = value;
    }

    public override void Accept(SceneVisitor visitor)
    {
        visitor.VisitEntity(this);
    }

    public override IEnumerator GetEnumerator()
    {
        return children.GetEnumerator();
    }
}
