using System;

namespace Apex.UI.Input
{
    /// <summary>
    /// The region the cursor is now over; null when it left every region.
    /// </summary>
    public class PlacementEventArgs : EventArgs
    {
        public CanvasRegion Region { get; private set; }

        public PlacementEventArgs(CanvasRegion region)
        {
            Region = region;
        }
    }
}
