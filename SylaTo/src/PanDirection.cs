/*
 * Pan directions numbered 0 to 3, with None first as the default.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public enum PanDirection
{
	None,
	Up,
	Down,
	Left
}
