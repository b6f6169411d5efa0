using System;

namespace Apex.UI.Input
{
    /// <summary>
    /// The cursor's position in client pixels.
    /// </summary>
    public class CursorMoveEventArgs : EventArgs
    {
        public Apex.CAD.SceneGraph.Point2D Point { get; private set; }

        public CursorMoveEventArgs(Apex.CAD.SceneGraph.Point2D point)
        {
            Point = point;
        }
    }
}
