using System.Drawing;

namespace Apex.UI.Input
{
    /// <summary>
    /// A place on the canvas that input can hit, with the object it stands for.
    /// </summary>
    public abstract class CanvasRegion
    {
        protected CanvasRegion(InputRegionType type, object cookie)
        {
            Type = type;
            Cookie = cookie;
        }

        public InputRegionType Type { get; private set; }

        public object Cookie { get; private set; }

        /// <summary>
        /// Set once the region is removed from its index.
        /// </summary>
        public bool Invalid { get; internal set; }

        /// <summary>
        /// The distance from a point to the region; 0 inside it.
        /// </summary>
        public abstract double DistanceTo(PointF point);

        /// <summary>
        /// Multiplies the region's coordinates.
        /// </summary>
        internal abstract void Rescale(float scale);
    }
}
