/*
 * Capture start and end notices carry only the mouse source and no event data.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IMouseCaptureHandler
{
	void OnCaptureStart(MouseEventSource sender);
	void OnCaptureEnd(MouseEventSource sender);
}
