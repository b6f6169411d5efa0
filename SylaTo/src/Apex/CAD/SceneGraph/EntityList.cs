using System.Collections.Generic;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// The graphic items that an entity context holds.
    /// </summary>
    [System.Serializable]
    public sealed class EntityList : List<GraphicItem>
    {
        public GraphicItem GetAt(int index)
        {
            return this[index];
        }
    }
}
