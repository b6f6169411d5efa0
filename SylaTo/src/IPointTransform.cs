/*
 * Forward and inverse point mappings, each offered as a call that returns a value or as a ref pair
 * that fills target from source.
 */
using System.Runtime.InteropServices;
using Apex.CAD.SceneGraph;

[ComVisible(false)]
public interface IPointTransform
{
	Point2D Transform(Point2D point);
	void TransformInPlace(ref Point2D source, ref Point2D target);
	Point2D InverseTransform(Point2D point);
	void InverseTransformInPlace(ref Point2D source, ref Point2D target);
}
