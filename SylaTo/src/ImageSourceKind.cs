/*
 * Image source kinds, with None at 0 as the default.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public enum ImageSourceKind
{
	None,
	File,
	Embedded,
	Stream,
	Url,
	Generated
}
