namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// A drawable shape of lines or arcs.
    /// </summary>
    [System.Serializable]
    public abstract class Geometry : GraphicItem
    {
        public abstract GeometryType GetGeometryType();
    }
}
