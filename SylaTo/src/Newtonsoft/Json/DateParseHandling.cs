/*
 * Json.NET date parsing targets; None is 0 and is the zero value of the type.
 */
using System;
using System.Runtime.InteropServices;
namespace Newtonsoft.Json
{
	[ComVisible(false)]
	public enum DateParseHandling
	{
		None = 0,
		DateTime = 1,
		DateTimeOffset = 2
	}
}
