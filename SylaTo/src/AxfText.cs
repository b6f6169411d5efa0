/*
 * Stores a text entity as its string, position, height and rotation, read and written in that
 * order. Height starts at 1 for a new text, and a null Text is written as an empty string.
 */
using System;
using System.Collections.Generic;
using SylaTo.Axf;

/// <summary>
/// A text entity at a position, with its height and rotation (degrees).
/// </summary>
[Serializable]
public sealed class AxfText : AxfEntity
{
    public string Text;

    public AxfVertex Position = new AxfVertex(0.0, 0.0, 0.0);

    public double Height = 1d;

    public double Rotation;

    public AxfText()
        : base(AxfCadID.Text)
    {
    }

    protected internal override void ReadFields(BinaryDataReader reader)
    {
        Text = reader.ReadString();
        Position = ReadPoint(reader);
        Height = reader.ReadDouble();
        Rotation = reader.ReadDouble();
    }

    protected internal override void WriteFields(BinaryDataWriter writer)
    {
        writer.Write(Text);
        Position.WriteFields(writer);
        writer.Write(Height);
        writer.Write(Rotation);
    }
}
