/*
 * A single mouse click callback that takes Windows Forms mouse arguments.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IMouseClickHandler
{
	bool OnMouseClick(MouseEventSource sender, MouseEventArgs e);
}
