using System;

namespace Apex.UI.Input
{
    /// <summary>
    /// The region a mouse button went down or up on.
    /// </summary>
    public class RegionMouseEventArgs : EventArgs
    {
        public CanvasRegion RegionHit { get; private set; }

        public RegionMouseEventArgs(CanvasRegion regionHit)
        {
            RegionHit = regionHit;
        }
    }
}
