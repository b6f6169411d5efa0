/*
 * Axis directions stored as a short, with Other at 0 as the default.
 */
using System.Runtime.InteropServices;
namespace GeoAPI.CoordinateSystems
{
	[ComVisible(false)]
	public enum AxisOrientationEnum : short
	{
		Other = 0,
		North = 1,
		South = 2,
		East = 3,
		West = 4,
		Up = 5,
		Down = 6
	}
}
