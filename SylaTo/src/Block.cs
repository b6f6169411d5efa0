using System;

/// <summary>
/// A named group of entities that insert entities place on the page.
/// </summary>
[Serializable]
public sealed class Block : IPageSerializable
{
    public string Name;

    public SketchPoint BasePoint;

    public BlockList<AxfEntity> Entities = new BlockList<AxfEntity>();

    public Block()
    {
    }

    public Block(BinaryDataReader reader)
    {
        Name = reader.ReadString();
        BasePoint = new SketchPoint(reader.ReadDouble(), reader.ReadDouble());
        Entities = BlockList<AxfEntity>.Read(reader, AxfEntity.Read);
    }

    public void Write(BinaryDataWriter writer)
    {
        writer.Write(Name);
        writer.Write(BasePoint.X);
        writer.Write(BasePoint.Y);
        Entities.Write(writer);
    }
}
