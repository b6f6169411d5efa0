/*
 * Internal hit-test flags; Border sets two bits, 0x2 and 0x4, so a HasFlag test for it needs both.
 */
using System;

[Flags]
internal enum HitTestFlags
{
	None = 0x0,
	Border = 0x6,
	Corner = 0x8,
	Edge = 0x10,
	Center = 0x20,
	Handle = 0x40,
	Outside = 0x1000,
	Inside = 0x2000
}
