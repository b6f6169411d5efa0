/*
 * Line snap positions 0 to 4, with None as the zero default.
 */
using System;
using System.Runtime.InteropServices;
namespace SylaTo.Axf
{
	[Serializable]
	[ComVisible(false)]
	public enum AxfLineSnap
	{
		None = 0,
		Center = 1,
		Side = 2,
		Inside = 3,
		Outside = 4
	}
}
