/*
 * Json.NET default-value flags; Include is 0 and sets no bit.
 */
using System;
using System.Runtime.InteropServices;
namespace Newtonsoft.Json
{
	[ComVisible(false)]
	[Flags]
	public enum DefaultValueHandling
	{
		Include = 0,
		Ignore = 1,
		Populate = 2,
		/// <summary>
		/// Sets both bits, since Ignore | Populate = 3.
		/// </summary>
		IgnoreAndPopulate = 3
	}
}
