/*
 * Stores a point entity as one position. It is read through ReadPoint and written through the
 * vertex's own WriteFields, so those two must agree on the layout.
 */
using System;
using System.Collections.Generic;
using SylaTo.Axf;

/// <summary>
/// A point entity.
/// </summary>
[Serializable]
public sealed class AxfPoint : AxfEntity
{
    public AxfVertex Position = new AxfVertex(0.0, 0.0, 0.0);

    public AxfPoint()
        : base(AxfCadID.Point)
    {
    }

    protected internal override void ReadFields(BinaryDataReader reader)
    {
        Position = ReadPoint(reader);
    }

    protected internal override void WriteFields(BinaryDataWriter writer)
    {
        Position.WriteFields(writer);
    }
}
