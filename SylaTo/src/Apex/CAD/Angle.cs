/*
 * Keeps an angle in radians and converts on demand; for example FromDegrees(180) stores π, and
 * Degrees turns it back into 180, up to rounding.
 */
using Apex.CAD.SceneGraph;
using System;

namespace Apex.CAD
{
    /// <summary>
    /// An angle in radians.
    /// </summary>
    [Serializable]
    public struct Angle
    {
        public static readonly Angle Zero = new Angle(0d);

        public readonly double Radians;

        public Angle(double radians)
        {
            Radians = radians;
        }

        public static Angle FromDegrees(double degrees)
        {
            return new Angle(degrees * Math.PI / 180d);
        }

        public double Degrees
        {
            get { return Radians * 180d / Math.PI; }
        }
    }
}
