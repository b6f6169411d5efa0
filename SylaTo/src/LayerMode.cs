/*
 * Layer state flags with precombined default masks.
 */
using System;
using System.Runtime.InteropServices;

[Serializable]
[Flags]
[ComVisible(true)]
public enum LayerMode
{
	Visible = 0x1,
	Enabled = 0x2,
	Selected = 0x4,
	Hovered = 0x8,
	Locked = 0x10,
	Hidden = 0x20,
	Highlighted = 0x40,
	Dirty = 0x80,
	Readonly = 0x100,
	Printable = 0x200,
	Sortable = 0x400,
	Resizable = 0x800,
	Movable = 0x1000,
	Editable = 0x2000,
	Transparent = 0x4000,
	Bordered = 0x8000,
	Scrollable = 0x10000,
	Rotated = 0x20000,
	/// <summary>
	/// Locked, Highlighted, Readonly and Movable; DefaultShape has the same value.
	/// </summary>
	DefaultLayout = 0x1150,
	DefaultText = 0x1007,
	DefaultShape = 0x1150,
	/// <summary>
	/// DefaultLayout combined with DefaultText: 0x1150 | 0x1007 = 0x1157.
	/// </summary>
	DefaultAll = 0x1157,
	/// <summary>
	/// Every bit from Visible through Rotated, since 0x3FFFF is 2^18 - 1.
	/// </summary>
	AllOptions = 0x3FFFF,
	/// <summary>
	/// Drawing layers of the renderer, on bits above AllOptions.
	/// </summary>
	Overlay = 0x40000,
	Background = 0x80000
}
