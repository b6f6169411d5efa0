using System;
using System.Collections.Generic;

/// <summary>
/// A list of records in the file format: a count, then the records one after another.
/// </summary>
[Serializable]
public sealed class ItemList<T> : List<T> where T : IPageSerializable
{
    /// <summary>
    /// Reads the count that starts a list.
    /// </summary>
    public static int ReadHeader(BinaryDataReader reader)
    {
        int count = reader.ReadInt32();
        if (count < 0)
        {
            throw new InvalidFormatException("A list has a negative count: " + count + ".");
        }
        return count;
    }

    public static void WriteHeader(BinaryDataWriter writer, int count)
    {
        writer.Write(count);
    }

    /// <summary>
    /// Reads a list whose records take the file version.
    /// </summary>
    public static ItemList<T> Read(BinaryDataReader reader, Func<BinaryDataReader, byte, T> readItem, byte version)
    {
        return Read(reader, (r, index) => readItem(r, version));
    }

    /// <summary>
    /// Reads a list whose records take their index in the list.
    /// </summary>
    public static ItemList<T> Read(BinaryDataReader reader, Func<BinaryDataReader, int, T> readItem)
    {
        int count = ReadHeader(reader);
        ItemList<T> list = new ItemList<T>();
        for (int index = 0; index < count; index++)
        {
            list.Add(readItem(reader, index));
        }
        return list;
    }

    public void Write(BinaryDataWriter writer)
    {
        WriteHeader(writer, Count);
        foreach (T item in this)
        {
            item.Write(writer);
        }
    }
}
