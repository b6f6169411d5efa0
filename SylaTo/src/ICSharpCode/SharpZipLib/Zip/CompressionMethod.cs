/*
 * These numbers match the compression method field of the ZIP format, so they must stay as
 * written.
 */
using System.Runtime.InteropServices;
namespace ICSharpCode.SharpZipLib.Zip
{
	[ComVisible(true)]
	public enum CompressionMethod
	{
		Stored = 0,
		Deflated = 8,
		Deflate64 = 9,
		BZip2 = 12,
		WinZipAES = 99
	}
}
