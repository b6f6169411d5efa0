/*
 * Holds an affine map as six doubles and starts as the identity. Set builds the map from a scale,
 * a rotation and a translation, and Combine and Append compose further maps into it. Invert and
 * CopyFrom replace it in place. The Transform methods apply it to points and vectors, and ToMatrix
 * hands it to System.Drawing.
 */
using Apex.CAD.SceneGraph;
using System;

namespace Apex.CAD
{
    /// <summary>
    /// An affine transform of the plane: x' = m11 x + m21 y + dx, y' = m12 x + m22 y + dy.
    /// Combine and Append put the given transform in front, so it is applied first.
    /// </summary>
    [Serializable]
    public class Transform2D
    {
        private double m11 = 1d, m12, m21, m22 = 1d, dx, dy;

        /// <summary>
        /// Sets the transform that scales, then rotates, then translates.
        /// </summary>
        public void Set(CoordinateTransform scale, Angle rotation, CoordinateTransform translation)
        {
            // Example: scale (2, 3), rotation 0 and translation (5, 7) give m11 = 2, m22 = 3, dx =
            // 5 and dy = 7, so (1, 1) maps to (7, 10).
            double cos = Math.Cos(rotation.Radians), sin = Math.Sin(rotation.Radians);
            m11 = scale.GetWidth() * cos;
            m12 = scale.GetWidth() * sin;
            m21 = -scale.GetHeight() * sin;
            m22 = scale.GetHeight() * cos;
            dx = translation.GetWidth();
            dy = translation.GetHeight();
        }

        public void Combine(CoordinateTransform scale, Angle rotation, CoordinateTransform translation)
        {
            Transform2D inner = new Transform2D();
            inner.Set(scale, rotation, translation);
            this.Append(inner);
        }

        public void Append(Transform2D inner)
        {
            // Computes this times inner, so the result applied to p equals this applied to (inner
            // applied to p). All six values are computed before any field is overwritten.
            double a11 = m11 * inner.m11 + m21 * inner.m12;
            double a12 = m12 * inner.m11 + m22 * inner.m12;
            double a21 = m11 * inner.m21 + m21 * inner.m22;
            double a22 = m12 * inner.m21 + m22 * inner.m22;
            double adx = m11 * inner.dx + m21 * inner.dy + dx;
            double ady = m12 * inner.dx + m22 * inner.dy + dy;
            m11 = a11; m12 = a12; m21 = a21; m22 = a22; dx = adx; dy = ady;
        }

        public Transform2D Invert()
        {
            // Inverts in place and returns this same instance, so a caller that still needs the
            // forward map must Clone first. Only a determinant of exactly zero throws; a tiny
            // nonzero one does not. Continuing the Set example, det = 6 and (7, 10) maps back to
            // (1, 1).
            double det = m11 * m22 - m12 * m21;
            if (det == 0d)
            {
                throw new InvalidOperationException("The transform cannot be inverted.");
            }
            double i11 = m22 / det, i12 = -m12 / det, i21 = -m21 / det, i22 = m11 / det;
            double idx = -(i11 * dx + i21 * dy), idy = -(i12 * dx + i22 * dy);
            m11 = i11; m12 = i12; m21 = i21; m22 = i22; dx = idx; dy = idy;
            return this;
        }

        public Transform2D Clone()
        {
            // Every field is a double, so the memberwise copy is fully independent of the
            // original.
            return (Transform2D)MemberwiseClone();
        }

        public void CopyFrom(Transform2D other)
        {
            m11 = other.m11; m12 = other.m12; m21 = other.m21; m22 = other.m22; dx = other.dx; dy = other.dy;
        }

        public Point2D TransformPoint(Point2D p)
        {
            return new Point2D(m11 * p.X + m21 * p.Y + dx, m12 * p.X + m22 * p.Y + dy);
        }

        public Point2D[] TransformPoints(Point2D[] points)
        {
            return Array.ConvertAll(points, TransformPoint);
        }

        public CoordinateTransform TransformVector(CoordinateTransform v)
        {
            // Only the linear part is used, so translation does not move vectors.
            return new CoordinateTransform(m11 * v.GetWidth() + m21 * v.GetHeight(), m12 * v.GetWidth() + m22 * v.GetHeight());
        }

        public CoordinateTransform[] TransformVectors(CoordinateTransform[] vectors)
        {
            return Array.ConvertAll(vectors, TransformVector);
        }

        public System.Drawing.Drawing2D.Matrix ToMatrix()
        {
            // Values are narrowed to float for System.Drawing, so any precision beyond float is
            // lost.
            return new System.Drawing.Drawing2D.Matrix((float)m11, (float)m12, (float)m21, (float)m22, (float)dx, (float)dy);
        }
    }
}
