using System.Runtime.InteropServices;
using Microsoft.Ink;

/// <summary>
/// InkCollector raises Gesture only for gestures enabled through SetGestureStatus, and only when
/// CollectionMode includes gestures.
/// </summary>
[ComVisible(true)]
public interface IInkCollectorHandler
{
	bool OnCursorDown(wp collector, InkCollectorCursorDownEventArgs e);
	bool OnCursorInRange(wp collector, InkCollectorCursorInRangeEventArgs e);
	bool OnCursorOutOfRange(wp collector, InkCollectorCursorOutOfRangeEventArgs e);
	bool OnGesture(wp collector, InkCollectorGestureEventArgs e);
	bool OnStroke(wp collector, InkCollectorStrokeEventArgs e);
	bool OnSystemGesture(wp collector, InkCollectorSystemGestureEventArgs e);
}
