/*
 * Command identifiers with explicit, unordered numbers; serialization and COM clients see these
 * numbers, so they must stay fixed.
 */
using System;
using System.Runtime.InteropServices;

[Serializable]
[ComVisible(true)]
public enum CommandCode
{
	Open = 35,
	Close = 108,
	Save = 79,
	Print = 125,
	Undo = 123,
	Redo = 140,
	Copy = 158,
	Cut = 78,
	Paste = 150,
	Delete = 141,
	Zoom = 104,
	Pan = 166,
	Select = 37,
	Draw = 73,
	Measure = 30,
	Help = 164
}
