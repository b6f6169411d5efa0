/*
 * Line patterns 0 to 11, with Continuous as the zero default; the values are explicit and
 * serializable, so renumbering changes stored patterns.
 */
using System;
using System.Runtime.InteropServices;
namespace SylaTo
{
	[Serializable]
	[ComVisible(false)]
	public enum LinePattern
	{
		Continuous = 0,
		Dashed = 1,
		Dashed2 = 2,
		DashedX2 = 3,
		Dot = 4,
		Dot2 = 5,
		DotX2 = 6,
		Dashdot = 7,
		Dashdot2 = 8,
		DashdotX2 = 9,
		Border2 = 10,
		Empty = 11
	}
}
