/*
 * Internal tool states, with Idle as the zero default.
 */
using System;

[Serializable]
internal enum ToolState
{
	Idle = 0,
	Active = 1,
	Suspended = 2
}
