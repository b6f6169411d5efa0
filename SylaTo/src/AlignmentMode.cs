/*
 * Alignment choices numbered 0 to 2 by position, so reordering members changes their serialized
 * values.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(false)]
[Serializable]
public enum AlignmentMode
{
	Left,
	Center,
	Right
}
