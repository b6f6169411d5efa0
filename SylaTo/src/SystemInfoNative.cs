/*
 * Struct with native-sized fields; Pointer is 4 or 8 bytes depending on the process, which moves
 * the offsets of Bounds and later fields.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(false)]
public struct SystemInfoNative
{
	public uint Size;
	public uint Flags;
	public uint Reserved;
	public IntPtr Pointer;
	public ShortPair Bounds;
	public uint Mask;
	public uint Count;
	public ulong Handle;
	public uint Extra;
}
