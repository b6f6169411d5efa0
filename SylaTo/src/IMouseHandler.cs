/*
 * Mouse callbacks from a MouseEventSource: down, up, move and wheel carry MouseEventArgs with
 * position and buttons, while enter, leave and hover pass only the sender.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IMouseHandler
{
	bool OnMouseDown(MouseEventSource sender, MouseEventArgs e);
	bool OnMouseUp(MouseEventSource sender, MouseEventArgs e);
	bool OnMouseEnter(MouseEventSource sender);
	bool OnMouseLeave(MouseEventSource sender);
	bool OnMouseHover(MouseEventSource sender);
	bool OnMouseMove(MouseEventSource sender, MouseEventArgs e);
	bool OnMouseWheel(MouseEventSource sender, MouseEventArgs e);
}
