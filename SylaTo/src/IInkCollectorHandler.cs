/*
 * Receives Microsoft.Ink collector events for cursor down, entering and leaving range, strokes,
 * gestures and system gestures, each with the collector that raised it; the interface is
 * COM-visible, so reordering its methods changes its COM slot layout.
 */
using System.Runtime.InteropServices;
using Microsoft.Ink;

[ComVisible(true)]
public interface IInkCollectorHandler
{
	bool OnCursorDown(InkCollector collector, InkCollectorCursorDownEventArgs e);
	bool OnCursorInRange(InkCollector collector, InkCollectorCursorInRangeEventArgs e);
	bool OnCursorOutOfRange(InkCollector collector, InkCollectorCursorOutOfRangeEventArgs e);
	bool OnGesture(InkCollector collector, InkCollectorGestureEventArgs e);
	bool OnStroke(InkCollector collector, InkCollectorStrokeEventArgs e);
	bool OnSystemGesture(InkCollector collector, InkCollectorSystemGestureEventArgs e);
}
