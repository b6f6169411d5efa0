using System.Runtime.CompilerServices;

[System.Serializable]
internal class CadLine : CadEntityBase
{
	public CadLine()
		: base((IEntityRecord)new LineDefinition())
	{
	}

	internal CadLine(LineDefinition definition)
		: base((IEntityRecord)definition)
	{
	}

	internal CadLine(EntityContext context, string name)
		: base(context, name)
	{
	}

	internal sealed override AxfEntity BuildGeometry(CoordinateTransform transform)
	{
		LineSnapshot okVar = GeometryFactory.f(CadEntity);
		// Both endpoints are mapped through the same transform, so start and end stay in one
		// coordinate space.
		okVar.a = GeometryFactory.b(this.Definition().a8().Position.b(transform));
		okVar.b = GeometryFactory.b(this.Definition().ba().Position.b(transform));
		okVar.i = this.al();
		return okVar;
	}

	[SpecialName]
	internal LineDefinition Definition()
	{
		// Assumes the stored record is a LineDefinition; the cast throws InvalidCastException if
		// the base holds another record type.
		return (LineDefinition)this.ah();
	}
}
