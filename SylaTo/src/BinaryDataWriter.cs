/*
 * Wraps a BinaryWriter using UTF-8 so it writes the little-endian numbers and strings that
 * BinaryDataReader expects. The version is only stored, for callers to query.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// Writes the binary file format that BinaryDataReader reads, for one file version.
/// </summary>
public sealed class BinaryDataWriter : IDisposable
{
    private readonly BinaryWriter writer;

    private readonly byte version;

    public BinaryDataWriter(Stream stream, byte version, bool leaveOpen)
    {
        writer = new BinaryWriter(stream, Encoding.UTF8, leaveOpen);
        this.version = version;
    }

    public byte GetVersion()
    {
        return version;
    }

    public long Position
    {
        get { return writer.BaseStream.Position; }
        set { writer.BaseStream.Position = value; }
    }

    public void Write(byte value) { writer.Write(value); }

    public void Write(bool value) { writer.Write(value); }

    public void Write(short value) { writer.Write(value); }

    public void Write(int value) { writer.Write(value); }

    public void Write(float value) { writer.Write(value); }

    public void Write(double value) { writer.Write(value); }

    /// <summary>
    /// Null is written as an empty string, since BinaryWriter rejects null strings.
    /// </summary>
    public void Write(string value) { writer.Write(value ?? ""); }

    public void Write(byte[] value)
    {
        // Writes an Int32 length and then the bytes, the layout that ReadBytes checks; a null
        // array throws.
        writer.Write(value.Length);
        writer.Write(value);
    }

    public void Dispose()
    {
        // Closes the underlying stream unless leaveOpen was true.
        writer.Dispose();
    }
}
