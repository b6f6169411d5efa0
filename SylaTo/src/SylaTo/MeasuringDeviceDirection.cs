/*
 * Device direction: Absolute at 0, which is the default, or Relative at 1.
 */
using System.Runtime.InteropServices;
namespace SylaTo
{
	[ComVisible(false)]
	public enum MeasuringDeviceDirection
	{
		Absolute = 0,
		Relative = 1
	}
}
