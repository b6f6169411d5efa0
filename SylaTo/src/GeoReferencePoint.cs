using System;

/// <summary>
/// A sketch point paired with the real-world coordinates it stands for.
/// </summary>
[Serializable]
public sealed class GeoReferencePoint
{
    public double SketchX;

    public double SketchY;

    public string GeoCoordinates;
}
