using System.Windows.Forms;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IMouseHandler
{
	bool OnMouseDown(v6 sender, MouseEventArgs e);
	bool OnMouseUp(v6 sender, MouseEventArgs e);
	/// <summary>
	/// Enter, Leave and Hover carry no event arguments, so the pointer position must be read
	/// elsewhere.
	/// </summary>
	bool OnMouseEnter(v6 sender);
	bool OnMouseLeave(v6 sender);
	bool OnMouseHover(v6 sender);
	bool OnMouseMove(v6 sender, MouseEventArgs e);
	bool OnMouseWheel(v6 sender, MouseEventArgs e);
}
