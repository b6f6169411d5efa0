/*
 * Json.NET date writing format; IsoDateFormat is 0 and is the zero value of the type.
 */
using System.Runtime.InteropServices;
namespace Newtonsoft.Json
{
	[ComVisible(false)]
	public enum DateFormatHandling
	{
		IsoDateFormat = 0,
		MicrosoftDateFormat = 1
	}
}
