/*
 * COM-visible byte writer that takes single bytes as int, whole arrays, or offset and count
 * ranges.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
public interface IByteSink
{
	long Value
	{
		get;
	}
	void Flush();
	void WriteByte(int bval);
	void WriteBytes(byte[] buffer);
	void WriteRange(byte[] buffer, int offset, int count);
}
