using System.Collections;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// A node that changes the renderer's state instead of drawing; it holds nothing.
    /// </summary>
    [System.Serializable]
    public abstract class SceneCommand : RenderContext
    {
        public override IEnumerator GetEnumerator()
        {
            return new object[0].GetEnumerator();
        }
    }
}
