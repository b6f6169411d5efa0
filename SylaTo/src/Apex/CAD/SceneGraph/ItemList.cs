using System.Collections.Generic;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// The leaves that an entity draws, each wrapping one graphic item.
    /// </summary>
    [System.Serializable]
    public sealed class ItemList : List<SceneLeaf>
    {
        public RenderContext GetItem(int index)
        {
            return this[index];
        }

        public GraphicItem ItemAt(int index)
        {
            return this[index].GetItem();
        }
    }
}
