/*
 * Modifier flags combine bitwise, so Shift plus Control gives 3.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(false)]
[Flags]
public enum ClickModifiers
{
	None = 0x0,
	Shift = 0x1,
	Control = 0x2,
	Alt = 0x4
}
