/*
 * Snap flags stored in a byte; bits 0x10 and 0x20 are unnamed, and all named bits together make
 * 0xCF.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(false)]
[Flags]
public enum SnapModes : byte
{
	SnapToGrid = 0x1,
	SnapToEndpoint = 0x2,
	SnapToMidpoint = 0x4,
	SnapToIntersection = 0x8,
	SnapToNearest = 0x40,
	SnapToPerpendicular = 0x80
}
