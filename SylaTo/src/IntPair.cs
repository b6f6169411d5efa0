/*
 * Mutable pair of int fields, both zero by default.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public struct IntPair
{
	public int X;
	public int Y;
}
