/*
 * An immutable pair of doubles used for offsets, sizes and scale factors. Every operation returns
 * a new value and none changes this one.
 */
using System;
using Apex.CAD.SceneGraph;

/// <summary>
/// A two-dimensional vector: an offset, a size or a pair of scale factors.
/// </summary>
[Serializable]
public struct CoordinateTransform
{
    public static readonly CoordinateTransform Empty = new CoordinateTransform(0d, 0d);

    public static readonly CoordinateTransform One = new CoordinateTransform(1d, 1d);

    private readonly double width;

    private readonly double height;

    public CoordinateTransform(double width, double height)
    {
        this.width = width;
        this.height = height;
    }

    /// <summary>
    /// The vector that leads from one point to the other.
    /// </summary>
    public CoordinateTransform(Point2D from, Point2D to)
        : this(to.X - from.X, to.Y - from.Y)
    {
    }

    public double GetWidth()
    {
        return width;
    }

    public double GetHeight()
    {
        return height;
    }

    public double GetMinimumComponent()
    {
        // Signs are ignored, so (-3, 2) gives 2.
        return Math.Min(Math.Abs(width), Math.Abs(height));
    }

    public bool IsEmpty()
    {
        // -0 counts as empty because -0 == 0, but NaN does not.
        return width == 0d && height == 0d;
    }

    public bool IsPositive()
    {
        // Returns false when either part is NaN.
        return width > 0d && height > 0d;
    }

    /// <summary>
    /// A size without area: either component zero, negative or not a number.
    /// </summary>
    public bool IsDegenerate()
    {
        // The negated comparisons make NaN count as degenerate, so this is always the opposite of
        // IsPositive.
        return !(width > 0d) || !(height > 0d);
    }

    public CoordinateTransform Multiply(double factor)
    {
        return new CoordinateTransform(width * factor, height * factor);
    }

    public CoordinateTransform AsScale()
    {
        // Returns the same value unchanged.
        return this;
    }

    public static CoordinateTransform Scale(double factor, CoordinateTransform vector)
    {
        return vector.Multiply(factor);
    }

    public static CoordinateTransform Scale(CoordinateTransform vector, double factor)
    {
        return vector.Multiply(factor);
    }

    public static CoordinateTransform FromPoint(Point2D point)
    {
        return new CoordinateTransform(point.X, point.Y);
    }

    public static CoordinateTransform Negate(CoordinateTransform vector)
    {
        return new CoordinateTransform(-vector.width, -vector.height);
    }

    public static bool AreDifferent(CoordinateTransform a, CoordinateTransform b)
    {
        // Uses Equals rather than ==, so two NaN parts count as equal, while 0 and -0 also count
        // as equal.
        return !a.width.Equals(b.width) || !a.height.Equals(b.height);
    }
}
