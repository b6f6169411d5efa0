/*
 * A struct uses sequential layout by default; IntPtr fields are 4 or 8 bytes depending on the
 * process, which shifts the offsets of later fields.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(false)]
public struct NativeLayoutInfo
{
	public int Width;
	public int Height;
	public IntPtr Handle;
	public int OffsetX;
	public int OffsetY;
	public int Flags;
	public int Stride;
	public IntPtr Context;
	public int Left;
	public int Top;
}
