// Stand-in for the Tablet PC ink SDK (Microsoft.Ink): the event argument types and the system
// gestures that the program names, built with the values it reads. No pen hardware is driven.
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
}
