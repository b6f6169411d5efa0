/*
 * Mutable pair of short fields, both zero by default.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public struct ShortPair
{
	public short First;
	public short Second;
}
