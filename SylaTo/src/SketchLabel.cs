using System;

/// <summary>
/// A text placed on a page, with its size and font.
/// </summary>
[Serializable]
public sealed class SketchLabel : IPageSerializable
{
    /// <summary>
    /// The font of a label; labels without one use the page's font.
    /// </summary>
    [Serializable]
    public sealed class LabelProperty
    {
        public string FontName;
    }

    public string Text;

    public SketchPoint Position;

    public double TextSize = 1d;

    public LabelProperty Property;

    public SketchLabel()
    {
    }

    /// <summary>
    /// Reads the label at the given index of the page's list.
    /// </summary>
    public SketchLabel(BinaryDataReader reader, int index)
    {
        Text = reader.ReadString();
        Position = new SketchPoint(reader.ReadDouble(), reader.ReadDouble());
        TextSize = reader.ReadDouble();
        if (reader.ReadBoolean())
        {
            Property = new LabelProperty { FontName = reader.ReadString() };
        }
    }

    public void Write(BinaryDataWriter writer)
    {
        writer.Write(Text);
        writer.Write(Position.X);
        writer.Write(Position.Y);
        writer.Write(TextSize);
        writer.Write(Property != null);
        if (Property != null)
        {
            writer.Write(Property.FontName);
        }
    }
}
