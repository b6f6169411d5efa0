using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IPointTransform
{
	zv Transform(zv point);
	/// <summary>
	/// Both by-ref arguments must be assignable variables, and results are written through them.
	/// </summary>
	void TransformInPlace(ref zv source, ref zv target);
	zv InverseTransform(zv point);
	void InverseTransformInPlace(ref zv source, ref zv target);
}
