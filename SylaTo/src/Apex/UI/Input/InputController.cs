using System;
using System.Drawing.Drawing2D;

namespace Apex.UI.Input
{
    /// <summary>
    /// The state input processing shares with its behaviours: the region the cursor is over, the
    /// mapping from client pixels to the behaviours' region units, and the placement event.
    /// </summary>
    public sealed class InputController
    {
        private readonly InputProcessing processing;

        private CanvasRegion active;

        public InputController(InputProcessing processing)
        {
            this.processing = processing;
        }

        public event EventHandler<PlacementEventArgs> Placement;

        /// <summary>
        /// Maps client pixels to region units.
        /// </summary>
        public Matrix WorldToDevice { get; set; } = new Matrix();

        public bool IsActive(CanvasRegion region)
        {
            return region != null && region == active;
        }

        internal void Place(CanvasRegion region)
        {
            active = region;
            Placement?.Invoke(this, new PlacementEventArgs(region));
        }

        /// <summary>
        /// Hit-tests again at the last cursor position, after regions changed.
        /// </summary>
        public void Refresh()
        {
            processing.Refresh();
        }
    }
}
