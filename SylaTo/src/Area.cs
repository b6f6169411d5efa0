using System;
using System.Collections.Generic;
using Apex.Integration.Client;

/// <summary>
/// An area of a page as the file stores it: the polyline entity that bounds it, its code and
/// texts, its multiplier, the area it is subtracted from, its wall height, its tags and the shapes
/// of its breakdown.
/// </summary>
[Serializable]
public sealed class Area : IPageSerializable
{
    /// <summary>
    /// Files from this version on store the wall height.
    /// </summary>
    public const byte WallHeightVersion = 20;

    /// <summary>
    /// Files from this version on store the breakdown shapes.
    /// </summary>
    public const byte BreakdownVersion = 38;

    public int Id;

    /// <summary>
    /// Index of the boundary polyline among the page's entities.
    /// </summary>
    public int boundaryPolylineIndex;

    public string Code;

    public string Name;

    public string Description;

    public double Multiplier = 1d;

    /// <summary>
    /// Id of the area this one is subtracted from; 0 for none.
    /// </summary>
    public int SubtractedFromId;

    public bool UserDefined;

    public double WallHeight;

    public List<AreaTag> Tags = new List<AreaTag>();

    public List<BreakdownShape> Breakdown = new List<BreakdownShape>();

    public Area()
    {
    }

    public Area(BinaryDataReader reader, byte version)
    {
        Id = reader.ReadInt32();
        boundaryPolylineIndex = reader.ReadInt32();
        Code = reader.ReadString();
        Name = reader.ReadString();
        Description = reader.ReadString();
        Multiplier = reader.ReadDouble();
        SubtractedFromId = reader.ReadInt32();
        UserDefined = reader.ReadBoolean();
        int count = ItemList<Area>.ReadHeader(reader);
        for (int index = 0; index < count; index++)
        {
            Tags.Add(new AreaTag(reader.ReadString(), reader.ReadString()));
        }
        if (version >= WallHeightVersion)
        {
            WallHeight = reader.ReadDouble();
        }
        if (version >= BreakdownVersion)
        {
            count = ItemList<Area>.ReadHeader(reader);
            for (int index = 0; index < count; index++)
            {
                Breakdown.Add(new BreakdownShape(reader.ReadString(), reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble()));
            }
        }
    }

    public void Write(BinaryDataWriter writer)
    {
        writer.Write(Id);
        writer.Write(boundaryPolylineIndex);
        writer.Write(Code);
        writer.Write(Name);
        writer.Write(Description);
        writer.Write(Multiplier);
        writer.Write(SubtractedFromId);
        writer.Write(UserDefined);
        ItemList<Area>.WriteHeader(writer, Tags.Count);
        foreach (AreaTag tag in Tags)
        {
            writer.Write(tag.Name);
            writer.Write(tag.Value);
        }
        if (writer.GetVersion() >= WallHeightVersion)
        {
            writer.Write(WallHeight);
        }
        if (writer.GetVersion() >= BreakdownVersion)
        {
            ItemList<Area>.WriteHeader(writer, Breakdown.Count);
            foreach (BreakdownShape shape in Breakdown)
            {
                writer.Write(shape.Name);
                writer.Write(shape.Area);
                writer.Write(shape.Length);
                writer.Write(shape.Height);
                writer.Write(shape.CentralAngle);
            }
        }
    }
}
