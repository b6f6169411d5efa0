/*
 * Declares the pen events a behaviour can take. InputProcessing tries these handlers from the last
 * attached to the first, and a true result stops the event from reaching the rest.
 */
using Microsoft.Ink;

namespace Apex.UI.Input
{
    /// <summary>
    /// Takes the events of a pen; true means handled.
    /// </summary>
    public interface IInkInputHandler
    {
        bool OnCursorDown(InkInputDevice device, InkCollectorCursorDownEventArgs e);

        bool OnCursorInRange(InkInputDevice device, InkCollectorCursorInRangeEventArgs e);

        bool OnCursorOutOfRange(InkInputDevice device, InkCollectorCursorOutOfRangeEventArgs e);

        bool OnStroke(InkInputDevice device, InkCollectorStrokeEventArgs e);

        bool OnGesture(InkInputDevice device, InkCollectorGestureEventArgs e);

        bool OnSystemGesture(InkInputDevice device, InkCollectorSystemGestureEventArgs e);
    }
}
