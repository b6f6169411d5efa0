/*
 * Stores a block placement as the block name, the position, the two scale factors and the
 * rotation, read and written in that order. Both scales start at 1 for a new insert. A null
 * BlockName is written as an empty string and reads back that way.
 */
using System;
using System.Collections.Generic;
using SylaTo.Axf;

/// <summary>
/// An insert entity: a block placed at a position, scaled and rotated (degrees).
/// </summary>
[Serializable]
public sealed class AxfInsert : AxfEntity
{
    public string BlockName;

    public AxfVertex Position = new AxfVertex(0.0, 0.0, 0.0);

    public double ScaleX = 1d;

    public double ScaleY = 1d;

    public double Rotation;

    public AxfInsert()
        : base(AxfCadID.Insert)
    {
    }

    protected internal override void ReadFields(BinaryDataReader reader)
    {
        BlockName = reader.ReadString();
        Position = ReadPoint(reader);
        ScaleX = reader.ReadDouble();
        ScaleY = reader.ReadDouble();
        Rotation = reader.ReadDouble();
    }

    protected internal override void WriteFields(BinaryDataWriter writer)
    {
        writer.Write(BlockName);
        Position.WriteFields(writer);
        writer.Write(ScaleX);
        writer.Write(ScaleY);
        writer.Write(Rotation);
    }
}
