/*
 * Json.NET constructor choice; Default is 0 and is the zero value of the type.
 */
using System.Runtime.InteropServices;
namespace Newtonsoft.Json
{
	[ComVisible(false)]
	public enum ConstructorHandling
	{
		Default = 0,
		AllowNonPublicDefaultConstructor = 1
	}
}
