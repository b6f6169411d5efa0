using System;

/// <summary>
/// A name and value attached to an area.
/// </summary>
[Serializable]
public sealed class AreaTag
{
    public string Name;

    public string Value;

    public AreaTag(string name, string value)
    {
        Name = name;
        Value = value;
    }
}
