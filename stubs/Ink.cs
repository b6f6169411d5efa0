// Stand-in for the Tablet PC ink SDK (Microsoft.Ink): the event argument types and the system
// gestures that the program names, built with the values it reads, and a collector that takes the
// mouse as its pen. No pen hardware is driven.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Ink
{
    public enum SystemGesture
    {
        Tap = 0x10,
        DoubleTap = 0x11,
        RightTap = 0x12,
        Drag = 0x13,
        RightDrag = 0x14,
        HoldEnter = 0x15,
        HoldLeave = 0x16,
        HoverEnter = 0x17,
        HoverLeave = 0x18,
        Flick = 0x1F
    }

    public class InkCollectorCursorDownEventArgs : System.EventArgs
    {
    }

    public class InkCollectorCursorInRangeEventArgs : System.EventArgs
    {
    }

    public class InkCollectorCursorOutOfRangeEventArgs : System.EventArgs
    {
    }

    public class InkCollectorStrokeEventArgs : System.EventArgs
    {
        public InkCollectorStrokeEventArgs(Point[] points)
        {
            Points = points;
        }

        /// <summary>The stroke's path, in the control's client pixels.</summary>
        public Point[] Points { get; private set; }
    }

    public class InkCollectorGestureEventArgs : System.EventArgs
    {
    }

    public class InkCollectorSystemGestureEventArgs : System.EventArgs
    {
        public InkCollectorSystemGestureEventArgs(SystemGesture id)
        {
            Id = id;
        }

        public SystemGesture Id { get; private set; }
    }

    /// <summary>
    /// Collects ink over a control, taking the mouse as the pen: a left press is a cursor-down, a
    /// press released without moving is a Tap, a press that moves past a few pixels is a Drag, and
    /// the path from press to release is a stroke.
    /// </summary>
    public class InkCollector
    {
        private const int DragDistance = 4;

        private readonly Control control;

        private List<Point> path;

        private bool dragged;

        private bool enabled;

        public InkCollector(Control control)
        {
            this.control = control;
        }

        public event EventHandler<InkCollectorCursorDownEventArgs> CursorDown;

        public event EventHandler<InkCollectorSystemGestureEventArgs> SystemGesture;

        public event EventHandler<InkCollectorStrokeEventArgs> Stroke;

        /// <summary>
        /// Whether the collector takes the control's mouse input.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (value == enabled)
                {
                    return;
                }
                enabled = value;
                if (value)
                {
                    control.MouseDown += OnMouseDown;
                    control.MouseMove += OnMouseMove;
                    control.MouseUp += OnMouseUp;
                }
                else
                {
                    control.MouseDown -= OnMouseDown;
                    control.MouseMove -= OnMouseMove;
                    control.MouseUp -= OnMouseUp;
                    path = null;
                }
            }
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            path = new List<Point> { e.Location };
            dragged = false;
            CursorDown?.Invoke(this, new InkCollectorCursorDownEventArgs());
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (path == null)
            {
                return;
            }
            path.Add(e.Location);
            if (!dragged && (Math.Abs(e.X - path[0].X) > DragDistance || Math.Abs(e.Y - path[0].Y) > DragDistance))
            {
                dragged = true;
                SystemGesture?.Invoke(this, new InkCollectorSystemGestureEventArgs(Microsoft.Ink.SystemGesture.Drag));
            }
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (path == null || e.Button != MouseButtons.Left)
            {
                return;
            }
            path.Add(e.Location);
            Point[] points = path.ToArray();
            path = null;
            if (!dragged)
            {
                SystemGesture?.Invoke(this, new InkCollectorSystemGestureEventArgs(Microsoft.Ink.SystemGesture.Tap));
            }
            Stroke?.Invoke(this, new InkCollectorStrokeEventArgs(points));
        }
    }
}
