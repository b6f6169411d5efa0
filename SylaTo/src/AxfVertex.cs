using System;
using SylaTo.Axf;

/// <summary>
/// A point in space; also the vertex of polylines and the corner points of other entities.
/// </summary>
[Serializable]
public sealed class AxfVertex : AxfEntity
{
    public double X;

    public double Y;

    public double Z;

    public AxfVertex(double x, double y, double z)
        : base(AxfCadID.Vertex)
    {
        X = x;
        Y = y;
        Z = z;
    }

    protected internal override void ReadFields(BinaryDataReader reader)
    {
        X = reader.ReadDouble();
        Y = reader.ReadDouble();
        Z = reader.ReadDouble();
    }

    protected internal override void WriteFields(BinaryDataWriter writer)
    {
        writer.Write(X);
        writer.Write(Y);
        writer.Write(Z);
    }
}
