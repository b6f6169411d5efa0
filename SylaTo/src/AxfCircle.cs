/*
 * Reads and writes a circle as its center followed by its radius. ReadFields and WriteFields must
 * keep this order so that a written circle reads back the same.
 */
using System;
using System.Collections.Generic;
using SylaTo.Axf;

/// <summary>
/// A circle entity.
/// </summary>
[Serializable]
public sealed class AxfCircle : AxfEntity
{
    public AxfVertex Center = new AxfVertex(0.0, 0.0, 0.0);

    public double Radius;

    public AxfCircle()
        : base(AxfCadID.Circle)
    {
    }

    protected internal override void ReadFields(BinaryDataReader reader)
    {
        Center = ReadPoint(reader);
        Radius = reader.ReadDouble();
    }

    protected internal override void WriteFields(BinaryDataWriter writer)
    {
        Center.WriteFields(writer);
        writer.Write(Radius);
    }
}
