/// <summary>
/// Wraps a line record as an entity and, when asked for geometry, scales the record's start and end
/// positions through the transform into a line snapshot tagged with the entity's layer name.
/// </summary>
[System.Serializable]
internal class CadLine : CadEntityBase
{
	public CadLine()
		: base(new LineDefinition())
	{
	}

	internal CadLine(LineDefinition definition)
		: base(definition)
	{
	}

	internal CadLine(EntityContext context, string name)
		: base(context, name)
	{
	}

	internal sealed override AxfEntity BuildGeometry(CoordinateTransform transform)
	{
		LineSnapshot line = GeometryFactory.CreateLine(CadEntity);
		// Both endpoints use the same transform, so a and b share one coordinate space.
		line.a = GeometryFactory.CreateVertex(this.Definition().Start().Position.Scale(transform));
		line.b = GeometryFactory.CreateVertex(this.Definition().End().Position.Scale(transform));
		line.Layer = this.LayerName();
		return line;
	}

	internal LineDefinition Definition()
	{
		// The cast throws InvalidCastException if the stored record is not a LineDefinition.
		return (LineDefinition)this.Record();
	}
}
