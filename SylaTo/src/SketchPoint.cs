using System;
using System.Globalization;

/// <summary>
/// A point of a sketch page. (0, 0) counts as empty.
/// </summary>
[Serializable]
public struct SketchPoint
{
    public double X;

    public double Y;

    public SketchPoint(double x, double y)
    {
        X = x;
        Y = y;
    }

    public bool IsEmpty()
    {
        return X == 0d && Y == 0d;
    }

    /// <summary>
    /// The two coordinates in the invariant culture, round-trip exact, with the separator between.
    /// </summary>
    public string Format(char separator)
    {
        return X.ToString("R", CultureInfo.InvariantCulture) + separator + Y.ToString("R", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Reads two coordinates separated by a space or a comma.
    /// </summary>
    public static SketchPoint Parse(string text)
    {
        string[] parts = text.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length != 2)
        {
            throw new FormatException("A point needs two coordinates: '" + text + "'.");
        }
        return new SketchPoint(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
    }
}
