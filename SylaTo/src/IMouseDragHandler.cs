/*
 * Drag start and drag end get mouse arguments, while drag over gets DragEventArgs with the drag
 * data.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IMouseDragHandler
{
	bool OnDragStart(MouseEventSource sender, MouseEventArgs e);
	bool OnDragEnd(MouseEventSource sender, MouseEventArgs e);
	bool OnDragOver(MouseEventSource sender, DragEventArgs e);
}
