/*
 * Routes input to the attached behaviours. Attach and Detach keep one list of them, and Handlers
 * walks it backwards, keeping only those of the requested type. Mouse moves, presses, releases and
 * Refresh go to every DragBehavior. Device, measurement and pen events go through Dispatch and
 * stop at the first handler that returns true. MouseMove records the last cursor point so that
 * Refresh can replay it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Apex.CAD.SceneGraph;
using Microsoft.Ink;

namespace Apex.UI.Input
{
    /// <summary>
    /// Hands the canvas's mouse input and the devices' input to the attached behaviours, the last
    /// attached first, until one handles it.
    /// </summary>
    public sealed class InputProcessing : IInputProcessingElement
    {
        /// <summary>
        /// Held as object so one list can take behaviours of any handler type, and each dispatch
        /// picks out the ones it needs by type.
        /// </summary>
        private readonly List<object> behaviors = new List<object>();

        private Point lastPoint;

        public InputProcessing(object host)
        {
            Host = host;
            InputController = new InputController(this);
        }

        public object Host { get; private set; }

        public InputController InputController { get; private set; }

        public void Attach(IViewAttachedBehavior behavior)
        {
            behaviors.Add(behavior);
            // The behaviour is already in the list when OnAttach runs.
            behavior.OnAttach(this);
        }

        public void Detach(IViewAttachedBehavior behavior)
        {
            // OnDetach runs only for a behaviour that was attached, so a second Detach does
            // nothing.
            if (behaviors.Remove(behavior))
            {
                behavior.OnDetach(this);
            }
        }

        private IEnumerable<T> Handlers<T>() where T : class
        {
            // Walking backwards gives the most recently attached behaviour first. The iterator is
            // lazy, so it reads the list as it stands while dispatch runs.
            for (int index = behaviors.Count - 1; index >= 0; index--)
            {
                T handler = behaviors[index] as T;
                if (handler != null)
                {
                    yield return handler;
                }
            }
        }

        public void MouseMove(Point client)
        {
            lastPoint = client;
            // Every drag behaviour gets the move, and none can stop it from reaching the others.
            foreach (DragBehavior behavior in Handlers<DragBehavior>())
            {
                behavior.CursorMove(new CursorMoveEventArgs(new Point2D(client.X, client.Y)));
            }
        }

        public void MouseDown(Point client)
        {
            foreach (DragBehavior behavior in Handlers<DragBehavior>())
            {
                behavior.MouseDown(client);
            }
        }

        public void MouseUp(Point client)
        {
            foreach (DragBehavior behavior in Handlers<DragBehavior>())
            {
                behavior.MouseUp(client);
            }
        }

        internal void Refresh()
        {
            foreach (DragBehavior behavior in Handlers<DragBehavior>())
            {
                // Replays the point last passed to MouseMove, which is (0, 0) before any move.
                behavior.Refresh(lastPoint);
            }
        }

        private bool Dispatch<T>(Func<T, bool> handle) where T : class
        {
            foreach (T handler in Handlers<T>())
            {
                if (handle(handler))
                {
                    // Stops at the first handler that handles the event; false means none did or
                    // none is attached.
                    return true;
                }
            }
            return false;
        }

        public bool DeviceTrigger(IInputSource source)
        {
            return Dispatch<IDeviceInputHandler>(h => h.OnDeviceTrigger(source, EventArgs.Empty));
        }

        public bool Measured(Apex.Disto.MeasuredEventArgs e)
        {
            return Dispatch<IInputDeviceControl>(h => h.OnMeasured(this, e));
        }

        public bool CursorDown(InkInputDevice device, InkCollectorCursorDownEventArgs e)
        {
            return Dispatch<IInkInputHandler>(h => h.OnCursorDown(device, e));
        }

        public bool Stroke(InkInputDevice device, InkCollectorStrokeEventArgs e)
        {
            return Dispatch<IInkInputHandler>(h => h.OnStroke(device, e));
        }

        public bool SystemGesture(InkInputDevice device, InkCollectorSystemGestureEventArgs e)
        {
            return Dispatch<IInkInputHandler>(h => h.OnSystemGesture(device, e));
        }
    }
}
