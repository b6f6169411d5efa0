/*
 * Three uint color channels, zero by default.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public struct UIntTriple
{
	public uint Red;
	public uint Green;
	public uint Blue;
}
