/// <summary>
/// The kind of file a header starts: a drawing page or a sketch.
/// </summary>
public enum TypeIdentifier : short
{
    Unknown = 0,
    Standard = 1,
    Sketch = 2
}
