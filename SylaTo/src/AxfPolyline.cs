/*
 * Stores a polyline as its closed flag, then a vertex count written through ItemList's header,
 * then each vertex; reading and writing follow the same order.
 */
using System;
using System.Collections.Generic;
using SylaTo.Axf;

/// <summary>
/// A polyline entity through its vertices, closed back to the first or open.
/// </summary>
[Serializable]
public sealed class AxfPolyline : AxfEntity
{
    public List<AxfVertex> Vertices = new List<AxfVertex>();

    public bool Closed;

    public AxfPolyline()
        : base(AxfCadID.Polyline)
    {
    }

    protected internal override void ReadFields(BinaryDataReader reader)
    {
        Closed = reader.ReadBoolean();
        int count = ItemList<AxfVertex>.ReadHeader(reader);
        for (int index = 0; index < count; index++)
        {
            // Vertices are appended, so reading into a polyline that already has vertices keeps
            // the old ones in front.
            Vertices.Add(ReadPoint(reader));
        }
    }

    protected internal override void WriteFields(BinaryDataWriter writer)
    {
        writer.Write(Closed);
        ItemList<AxfVertex>.WriteHeader(writer, Vertices.Count);
        foreach (AxfVertex vertex in Vertices)
        {
            vertex.WriteFields(writer);
        }
    }
}
