/*
 * Dimension posting choices 0 to 3, with Off as the zero default.
 */
using System;
using System.Runtime.InteropServices;
namespace SylaTo
{
	[Serializable]
	[ComVisible(false)]
	public enum AutoPostDimensions
	{
		Off = 0,
		PostInsideArea = 1,
		PostOutsideArea = 2,
		Delete = 3
	}
}
