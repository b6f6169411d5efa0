using System.Collections.Generic;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// An ordered list of scene nodes, such as the commands of an entity.
    /// </summary>
    [System.Serializable]
    public sealed class SceneList : List<RenderContext>
    {
        public RenderContext GetItem(int index)
        {
            return this[index];
        }
    }
}
