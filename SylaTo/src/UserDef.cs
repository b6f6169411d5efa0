/*
 * Holds one named page value of type float, string or byte array, and stores it as the name, a
 * one-byte type tag, then the value.
 */
using System;

/// <summary>
/// A named value kept with a page: a float, a string or a byte array.
/// </summary>
[Serializable]
public sealed class UserDef
{
    /// <summary>
    /// The tag values are part of the file format, so changing them breaks existing files.
    /// </summary>
    private const byte FloatValue = 1, StringValue = 2, BytesValue = 3;

    public readonly string Name;

    public readonly object Value;

    public UserDef(string name, float value)
        : this(name, (object)value)
    {
    }

    public UserDef(string name, string value)
        : this(name, (object)value)
    {
    }

    public UserDef(string name, byte[] value)
        : this(name, (object)value)
    {
    }

    private UserDef(string name, object value)
    {
        Name = name;
        Value = value;
    }

    internal static UserDef Read(BinaryDataReader reader)
    {
        string name = reader.ReadString();
        byte type = reader.ReadByte();
        switch (type)
        {
            case FloatValue:
                return new UserDef(name, reader.ReadSingle());
            case StringValue:
                return new UserDef(name, reader.ReadString());
            case BytesValue:
                return new UserDef(name, reader.ReadBytes());
            // An unknown tag throws InvalidFormatException naming the value and the tag.
            default:
                throw new InvalidFormatException("User definition " + name + " has an unknown value type " + type + ".");
        }
    }

    internal void Write(BinaryDataWriter writer)
    {
        writer.Write(Name);
        // Any value that is neither a float nor a byte array is written as a string, which the
        // public constructors make the only other case.
        if (Value is float)
        {
            writer.Write(FloatValue);
            writer.Write((float)Value);
        }
        else if (Value is byte[])
        {
            writer.Write(BytesValue);
            writer.Write((byte[])Value);
        }
        else
        {
            writer.Write(StringValue);
            writer.Write((string)Value);
        }
    }
}
