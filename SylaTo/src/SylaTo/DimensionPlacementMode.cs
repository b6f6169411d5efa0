/*
 * Dimension placement modes, where Automatic is 0 and so the default value.
 */
using System;
using System.Runtime.InteropServices;
namespace SylaTo
{
	[Serializable]
	[ComVisible(false)]
	public enum DimensionPlacementMode
	{
		Automatic = 0,
		Manual = 1,
		None = 2
	}
}
