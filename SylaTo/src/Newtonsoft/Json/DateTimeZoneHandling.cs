/*
 * Json.NET time zone handling; Local is 0 and is the zero value of the type.
 */
using System.Runtime.InteropServices;
namespace Newtonsoft.Json
{
	[ComVisible(false)]
	public enum DateTimeZoneHandling
	{
		Local = 0,
		Utc = 1,
		Unspecified = 2,
		RoundtripKind = 3
	}
}
