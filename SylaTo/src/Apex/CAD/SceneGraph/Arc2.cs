using System;
using System.Collections.Generic;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// A circular arc from a start angle through a sweep, counter-clockwise for a positive sweep.
    /// </summary>
    [System.Serializable]
    public sealed class Arc2 : Geometry
    {
        public readonly Point2D Center;

        public readonly double Radius;

        public readonly Angle Start;

        public readonly Angle Sweep;

        public Arc2(Point2D center, double radius, Angle start, Angle sweep)
        {
            Center = center;
            Radius = radius;
            Start = start;
            Sweep = sweep;
        }

        public override GeometryType GetGeometryType()
        {
            return GeometryType.Arc;
        }

        /// <summary>
        /// Points along the arc, one every few degrees.
        /// </summary>
        public override IEnumerable<Point2D> GetPoints()
        {
            int steps = Math.Max(2, (int)Math.Ceiling(Math.Abs(Sweep.Degrees) / 5d));
            for (int i = 0; i <= steps; i++)
            {
                double a = Start.Radians + Sweep.Radians * i / steps;
                yield return new Point2D(Center.X + Radius * Math.Cos(a), Center.Y + Radius * Math.Sin(a));
            }
        }
    }
}
