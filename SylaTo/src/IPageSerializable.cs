/// <summary>
/// A record that writes itself in the binary file format.
/// </summary>
public interface IPageSerializable
{
    void Write(BinaryDataWriter writer);
}
