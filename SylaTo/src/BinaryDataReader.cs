/*
 * Wraps a BinaryReader using UTF-8 and sends every read through Read, which turns a premature end
 * of stream into InvalidFormatException. The version stays zero and the creator empty until
 * SetHeader is called.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// Reads the binary file format: little-endian numbers and length-prefixed UTF-8 strings. The file
/// version and creator come from the header, once FileHeader has read it. A file that ends early
/// gives InvalidFormatException.
/// </summary>
public sealed class BinaryDataReader : IDisposable
{
    private readonly BinaryReader reader;

    private byte version;

    private string creator = "";

    public BinaryDataReader(Stream stream, bool leaveOpen)
    {
        reader = new BinaryReader(stream, Encoding.UTF8, leaveOpen);
    }

    public byte GetVersion()
    {
        return version;
    }

    public string GetCreator()
    {
        return creator;
    }

    internal void SetHeader(byte fileVersion, string fileCreator)
    {
        version = fileVersion;
        // A null creator is stored as an empty string, so GetCreator never returns null.
        creator = fileCreator ?? "";
    }

    public long Position
    {
        get { return reader.BaseStream.Position; }
        set { reader.BaseStream.Position = value; }
    }

    private T Read<T>(Func<T> read)
    {
        try
        {
            // Only EndOfStreamException is converted; any other exception passes through
            // unchanged.
            return read();
        }
        catch (EndOfStreamException e)
        {
            throw new InvalidFormatException("The file ends before its data is complete.", e);
        }
    }

    public byte ReadByte() { return Read(reader.ReadByte); }

    public bool ReadBoolean() { return Read(reader.ReadBoolean); }

    public short ReadInt16() { return Read(reader.ReadInt16); }

    public int ReadInt32() { return Read(reader.ReadInt32); }

    public float ReadSingle() { return Read(reader.ReadSingle); }

    public double ReadDouble() { return Read(reader.ReadDouble); }

    public string ReadString() { return Read(reader.ReadString); }

    public byte[] ReadBytes()
    {
        int length = ReadInt32();
        // The length is checked against the bytes left, which needs a stream that reports its
        // Length. Example: with 10 bytes left after the prefix, a length of 12 or -1 throws, while
        // 10 reads them all.
        if (length < 0 || length > reader.BaseStream.Length - reader.BaseStream.Position)
        {
            throw new InvalidFormatException("A byte block of " + length + " bytes does not fit in the file.");
        }
        return reader.ReadBytes(length);
    }

    public void Dispose()
    {
        // Closes the underlying stream too unless leaveOpen was true.
        reader.Dispose();
    }
}
