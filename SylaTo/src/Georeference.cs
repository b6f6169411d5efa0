using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// Calibration of a page against real-world coordinates: a coordinate system and pairs of a
/// sketch point with the place it stands for. A page keeps it in its user definitions.
/// </summary>
[Serializable]
public sealed class Georeference
{
    private const string SystemKey = "GEOREF_SYSTEM", PointsKey = "GEOREF_POINTS";

    [JsonProperty("CoordinateSystem")]
    public string CoordinateSystem;

    [JsonProperty("Points")]
    public List<GeoReferencePoint> Points = new List<GeoReferencePoint>();

    /// <summary>
    /// Takes the page's georeference from its user definitions; a page without one gets an
    /// empty georeference.
    /// </summary>
    public static Georeference Create(SketchPage2 page)
    {
        Georeference georef = new Georeference();
        georef.CoordinateSystem = (string)page.ValueOfUserDef(SystemKey, true);
        string points = (string)page.ValueOfUserDef(PointsKey, true);
        if (!string.IsNullOrEmpty(points))
        {
            foreach (string line in points.Split('\n'))
            {
                string[] parts = line.Split(new[] { '|' }, 3);
                georef.Points.Add(new GeoReferencePoint
                {
                    SketchX = double.Parse(parts[0], CultureInfo.InvariantCulture),
                    SketchY = double.Parse(parts[1], CultureInfo.InvariantCulture),
                    GeoCoordinates = parts[2]
                });
            }
        }
        return georef;
    }

    /// <summary>
    /// Adds the georeference to the page's user definitions; an empty one adds nothing.
    /// </summary>
    public void WriteTo(SketchPage2 page)
    {
        if (CoordinateSystem != null)
        {
            page.AddUserDef(new UserDef(SystemKey, CoordinateSystem));
        }
        if (Points.Count != 0)
        {
            page.AddUserDef(new UserDef(PointsKey, string.Join("\n", Points.Select(p =>
                p.SketchX.ToString("R", CultureInfo.InvariantCulture) + "|" + p.SketchY.ToString("R", CultureInfo.InvariantCulture) + "|" + p.GeoCoordinates))));
        }
    }
}
