/// <summary>
/// A CAD entity of the page shown in the scene: it keeps its geometry record, the file entity it
/// came from and its layer, and builds the file entity back from the record.
/// </summary>
[System.Serializable]
internal abstract class CadEntityBase
{
    private readonly IEntityRecord record;

    private string layer = "0";

    /// <summary>
    /// The file entity this one was loaded from, or null for a new one.
    /// </summary>
    public AxfEntity CadEntity;

    protected CadEntityBase(IEntityRecord record)
    {
        this.record = record;
    }

    /// <summary>
    /// A new entity on the named layer, whose record is drawn in the given context.
    /// </summary>
    protected CadEntityBase(EntityContext context, string name)
        : this(new LineDefinition())
    {
        layer = name;
        context.Entities.Add((GraphicItem)record);
    }

    internal IEntityRecord Record()
    {
        return record;
    }

    /// <summary>The layer name.</summary>
    internal string LayerName()
    {
        return CadEntity != null ? CadEntity.Layer : layer;
    }

    internal abstract AxfEntity BuildGeometry(CoordinateTransform transform);
}
