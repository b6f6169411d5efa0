using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Apex.UI.Input
{
    /// <summary>
    /// A behaviour over hit regions: it follows the cursor to the region it is over and tells
    /// mouse presses on a region. Scale is the distance, in region units, within which regions
    /// are candidates.
    /// </summary>
    public abstract class DragBehavior
    {
        private readonly HitRegionIndex regions;

        private readonly bool constrainsToPoints;

        private PointF cursorPoint;

        /// <summary>
        /// A behaviour that constrains to points reports the point under the cursor.
        /// </summary>
        protected DragBehavior(HitRegionIndex regions, float scale, bool constrainsToPoints)
        {
            this.regions = regions;
            this.constrainsToPoints = constrainsToPoints;
            Scale = scale;
        }

        public float Scale { get; set; }

        public InputController InputController { get; private set; }

        /// <summary>
        /// The region the cursor is over, or null.
        /// </summary>
        public CanvasRegion Cursor { get; private set; }

        /// <summary>
        /// What the point region under the cursor stands for, or null.
        /// </summary>
        public object PointOverConstrainedPoint
        {
            get { return constrainsToPoints && Cursor is RectangularRegion ? Cursor.Cookie : null; }
        }

        public virtual void OnAttach(InputProcessing processing)
        {
            InputController = processing.InputController;
        }

        public virtual void OnDetach(InputProcessing processing)
        {
            Cursor = null;
            InputController = null;
        }

        protected IEnumerable<CanvasRegion> EnumeratePossibleRegions()
        {
            return regions.FindNear(cursorPoint, Scale);
        }

        internal void CursorMove(CursorMoveEventArgs e)
        {
            PointF[] point = { new PointF((float)e.Point.X, (float)e.Point.Y) };
            InputController.WorldToDevice.TransformPoints(point);
            cursorPoint = point[0];
            OnCursorMove(e);
        }

        internal void Refresh(Point client)
        {
            CursorMove(new CursorMoveEventArgs(new Apex.CAD.SceneGraph.Point2D(client.X, client.Y)));
        }

        /// <summary>
        /// Hit-tests the candidate regions and raises Placement when the region changes.
        /// </summary>
        protected virtual void OnCursorMove(CursorMoveEventArgs e)
        {
            CanvasRegion hit = HitTest(new Point((int)e.Point.X, (int)e.Point.Y), EnumeratePossibleRegions());
            if (hit != Cursor)
            {
                Cursor = hit;
                InputController.Place(hit);
            }
        }

        /// <summary>
        /// The nearest candidate region.
        /// </summary>
        protected virtual CanvasRegion HitTest(Point client, IEnumerable<CanvasRegion> candidates)
        {
            return candidates.OrderBy(r => r.DistanceTo(cursorPoint)).FirstOrDefault();
        }

        internal void MouseDown(Point client)
        {
            if (Cursor != null)
            {
                OnRegionMouseDown(new RegionMouseEventArgs(Cursor));
            }
        }

        internal void MouseUp(Point client)
        {
            if (Cursor != null)
            {
                OnRegionMouseUp(new RegionMouseEventArgs(Cursor));
            }
        }

        protected virtual void OnRegionMouseDown(RegionMouseEventArgs e)
        {
        }

        protected virtual void OnRegionMouseUp(RegionMouseEventArgs e)
        {
        }
    }
}
