/*
 * Json.NET output for special float values; String is 0 and is the zero value of the type.
 */
using System;
using System.Runtime.InteropServices;
namespace Newtonsoft.Json
{
	[ComVisible(false)]
	public enum FloatFormatHandling
	{
		String = 0,
		Symbol = 1,
		DefaultValue = 2
	}
}
