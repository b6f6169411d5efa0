/*
 * Line styles declared as a flags enum.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(false)]
[Flags]
public enum LineStyle
{
	None = 0x0,
	Solid = 0x1,
	Dashed = 0x2,
	/// <summary>
	/// Dotted equals Solid | Dashed, so a HasFlag test for either of them also matches Dotted.
	/// </summary>
	Dotted = 0x3,
	DashDot = 0x4
}
