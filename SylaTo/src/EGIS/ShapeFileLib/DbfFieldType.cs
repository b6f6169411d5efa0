/*
 * Field type codes with explicit values; None is 0, so an uninitialized variable holds None.
 */
using System.Runtime.InteropServices;
namespace EGIS.ShapeFileLib
{
	[ComVisible(false)]
	public enum DbfFieldType
	{
		Character = 67,
		Number = 78,
		Logical = 76,
		Date = 68,
		FloatingPoint = 70,
		Binary = 66,
		General = 71,
		None = 0
	}
}
