using System;
using System.Text;

/// <summary>
/// The start of every file: a four-byte signature, the type of file, its version and the name of
/// the program that wrote it.
/// </summary>
[Serializable]
public sealed class FileHeader
{
    private static readonly byte[] Signature = Encoding.ASCII.GetBytes("SKF\u001a");

    public TypeIdentifier TypeID;

    public byte Version;

    public string Creator = "";

    /// <summary>
    /// Reads the header and hands its version and creator to the reader. A maximum version of -1
    /// accepts every version.
    /// </summary>
    public void ReadInFrom(BinaryDataReader reader, int maximumVersion)
    {
        foreach (byte expected in Signature)
        {
            if (reader.ReadByte() != expected)
            {
                throw new InvalidFormatException("The file does not start with a sketch file header.");
            }
        }
        TypeID = (TypeIdentifier)reader.ReadInt16();
        Version = reader.ReadByte();
        Creator = reader.ReadString();
        if (maximumVersion >= 0 && Version > maximumVersion)
        {
            throw new InvalidFormatException($"File version {Version} is newer than the supported version {maximumVersion}.");
        }
        reader.SetHeader(Version, Creator);
    }

    public void WriteTo(BinaryDataWriter writer)
    {
        foreach (byte b in Signature)
        {
            writer.Write(b);
        }
        writer.Write((short)TypeID);
        writer.Write(Version);
        writer.Write(Creator);
    }
}
