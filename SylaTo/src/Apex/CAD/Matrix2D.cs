using Apex.CAD.SceneGraph;
using System;

namespace Apex.CAD
{
    /// <summary>
    /// Places a rectangle of a given size, from the origin, in the plane through a transform.
    /// </summary>
    [Serializable]
    public sealed class Matrix2D
    {
        public readonly Transform2D Transform;

        public readonly CoordinateTransform Size;

        public Matrix2D(Transform2D transform, CoordinateTransform size)
        {
            Transform = transform;
            Size = size;
        }

        public Point2D[] GetCorners()
        {
            double w = Size.GetWidth(), h = Size.GetHeight();
            return Transform.TransformPoints(new Point2D[] { Point2D.Origin, new Point2D(w, 0d), new Point2D(w, h), new Point2D(0d, h) });
        }
    }
}
