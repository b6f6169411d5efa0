/*
 * CAD entity codes stored as a short, with gaps, so unlisted numbers cast to unnamed values.
 */
using System;
using System.Runtime.InteropServices;
namespace SylaTo.Axf
{
	[Serializable]
	[ComVisible(false)]
	public enum AxfCadID : short
	{
		None = 0,
		Point = 1,
		Line = 2,
		Circle = 3,
		Arc = 4,
		Text = 7,
		Block = 9,
		Polyline = 13,
		Vertex = 14,
		Insert = 23,
		Ellipse = 35
	}
}
