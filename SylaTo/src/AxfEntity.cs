using System;
using Newtonsoft.Json;
using SylaTo.Axf;

/// <summary>
/// A CAD entity of a page: its kind, its layer and the fields of its kind. In the file it is the
/// kind as a short, the layer, then the fields; in JSON AxfEntityConverter picks the kind from
/// CadID.
/// </summary>
[Serializable]
[JsonConverter(typeof(AxfEntityConverter))]
public abstract class AxfEntity : IPageSerializable
{
    public AxfCadID CadID;

    public string Layer = "0";

    protected AxfEntity(AxfCadID cadId)
    {
        CadID = cadId;
    }

    public static AxfEntity Read(BinaryDataReader reader)
    {
        AxfCadID cadId = (AxfCadID)reader.ReadInt16();
        AxfEntity entity;
        switch (cadId)
        {
            case AxfCadID.Arc: entity = new AxfArc(); break;
            case AxfCadID.Circle: entity = new AxfCircle(); break;
            case AxfCadID.Ellipse: entity = new AxfEllipse(); break;
            case AxfCadID.Insert: entity = new AxfInsert(); break;
            case AxfCadID.Line: entity = new LineSnapshot(); break;
            case AxfCadID.Point: entity = new AxfPoint(); break;
            case AxfCadID.Polyline: entity = new AxfPolyline(); break;
            case AxfCadID.Text: entity = new AxfText(); break;
            case AxfCadID.Vertex: entity = new AxfVertex(0.0, 0.0, 0.0); break;
            default: throw new InvalidFormatException("Unknown entity kind " + (short)cadId + ".");
        }
        entity.Layer = reader.ReadString();
        entity.ReadFields(reader);
        return entity;
    }

    public void Write(BinaryDataWriter writer)
    {
        writer.Write((short)CadID);
        writer.Write(Layer);
        WriteFields(writer);
    }

    protected internal abstract void ReadFields(BinaryDataReader reader);

    protected internal abstract void WriteFields(BinaryDataWriter writer);

    protected static AxfVertex ReadPoint(BinaryDataReader reader)
    {
        AxfVertex point = new AxfVertex(0.0, 0.0, 0.0);
        point.ReadFields(reader);
        return point;
    }
}
