using System;
using System.Collections.Generic;

/// <summary>
/// A list of records that each stand in a block of their own: a count, then for each record its
/// length in bytes and its data. A record that reads less than its block is skipped to the end
/// of the block, so later versions can add fields.
/// </summary>
[Serializable]
public sealed class BlockList<T> : List<T> where T : IPageSerializable
{
    public static BlockList<T> Read(BinaryDataReader reader, Func<BinaryDataReader, T> readItem)
    {
        int count = ItemList<T>.ReadHeader(reader);
        BlockList<T> list = new BlockList<T>();
        for (int index = 0; index < count; index++)
        {
            int length = reader.ReadInt32();
            long end = reader.Position + length;
            list.Add(readItem(reader));
            if (length < 0 || reader.Position > end)
            {
                throw new InvalidFormatException("Record " + index + " runs past its block.");
            }
            reader.Position = end;
        }
        return list;
    }

    public void Write(BinaryDataWriter writer)
    {
        ItemList<T>.WriteHeader(writer, Count);
        foreach (T item in this)
        {
            long start = writer.Position;
            writer.Write(0);
            item.Write(writer);
            long end = writer.Position;
            writer.Position = start;
            writer.Write((int)(end - start - 4));
            writer.Position = end;
        }
    }
}
