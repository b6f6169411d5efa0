/*
 * Line drawing types 0 to 2, with Solid as the zero default.
 */
using System.Runtime.InteropServices;
namespace EGIS.ShapeFileLib
{
	[ComVisible(false)]
	public enum LineType
	{
		Solid = 0,
		Outline = 1,
		Railway = 2
	}
}
