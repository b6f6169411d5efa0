using System;
using System.Collections.Generic;
using SylaTo.Axf;

/// <summary>
/// A circular arc entity, counter-clockwise from the start angle to the end angle, in degrees.
/// </summary>
[Serializable]
public sealed class AxfArc : AxfEntity
{
    public AxfVertex Center = new AxfVertex(0.0, 0.0, 0.0);

    public double Radius;

    public double StartAngle;

    public double EndAngle;

    public AxfArc()
        : base(AxfCadID.Arc)
    {
    }

    protected internal override void ReadFields(BinaryDataReader reader)
    {
        Center = ReadPoint(reader);
        Radius = reader.ReadDouble();
        StartAngle = reader.ReadDouble();
        EndAngle = reader.ReadDouble();
    }

    protected internal override void WriteFields(BinaryDataWriter writer)
    {
        Center.WriteFields(writer);
        writer.Write(Radius);
        writer.Write(StartAngle);
        writer.Write(EndAngle);
    }
}
