/*
 * Shape codes are sparse, so casting an unlisted integer such as 2 gives an unnamed value, not an
 * error.
 */
using System.Runtime.InteropServices;
namespace EGIS.ShapeFileLib
{
	[ComVisible(false)]
	public enum ShapeType
	{
		NullShape = 0,
		Point = 1,
		PolyLine = 3,
		Polygon = 5,
		MultiPoint = 8,
		PointZ = 11,
		PolyLineZ = 13,
		PolygonZ = 15,
		MultiPointZ = 18,
		PointM = 21,
		PolyLineM = 23
	}
}
