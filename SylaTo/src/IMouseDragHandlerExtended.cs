/*
 * Adds a drop callback, so implementers must provide four drag methods.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IMouseDragHandlerExtended : IMouseDragHandler
{
	bool OnDragDrop(MouseEventSource sender, DragEventArgs e);
}
