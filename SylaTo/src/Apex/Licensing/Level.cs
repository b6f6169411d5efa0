/*
 * License levels stored as a short; Site (255) equals Standard (15) OR Professional (240).
 */
using System.Runtime.InteropServices;
namespace Apex.Licensing
{
	[ComVisible(false)]
	public enum Level : short
	{
		Trial = 0,
		Standard = 15,
		Professional = 240,
		Site = 255
	}
}
