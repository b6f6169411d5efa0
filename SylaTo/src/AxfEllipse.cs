using System;
using System.Collections.Generic;
using SylaTo.Axf;

/// <summary>
/// An ellipse entity: its center, the end of its major axis relative to the center, and the ratio of the minor axis to the major.
/// </summary>
[Serializable]
public sealed class AxfEllipse : AxfEntity
{
    public AxfVertex Center = new AxfVertex(0.0, 0.0, 0.0);

    public AxfVertex MajorAxis = new AxfVertex(0.0, 0.0, 0.0);

    public double Ratio = 1d;

    public AxfEllipse()
        : base(AxfCadID.Ellipse)
    {
    }

    protected internal override void ReadFields(BinaryDataReader reader)
    {
        Center = ReadPoint(reader);
        MajorAxis = ReadPoint(reader);
        Ratio = reader.ReadDouble();
    }

    protected internal override void WriteFields(BinaryDataWriter writer)
    {
        Center.WriteFields(writer);
        MajorAxis.WriteFields(writer);
        writer.Write(Ratio);
    }
}
