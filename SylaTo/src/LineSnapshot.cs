/*
 * Holds a line entity's two end points, both starting at the origin, and stores them as point a
 * then point b; ReadFields and WriteFields must keep that same order for a file to read back.
 */
using System;
using System.Collections.Generic;
using SylaTo.Axf;

/// <summary>
/// A line entity from point a to point b.
/// </summary>
[Serializable]
public sealed class LineSnapshot : AxfEntity
{
    public AxfVertex a = new AxfVertex(0.0, 0.0, 0.0);

    public AxfVertex b = new AxfVertex(0.0, 0.0, 0.0);

    public LineSnapshot()
        : base(AxfCadID.Line)
    {
    }

    protected internal override void ReadFields(BinaryDataReader reader)
    {
        a = ReadPoint(reader);
        b = ReadPoint(reader);
    }

    protected internal override void WriteFields(BinaryDataWriter writer)
    {
        a.WriteFields(writer);
        b.WriteFields(writer);
    }
}
