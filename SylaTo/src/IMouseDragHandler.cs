using System.Windows.Forms;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IMouseDragHandler
{
	/// <summary>
	/// OnDragOver takes its own argument type instead of MouseEventArgs.
	/// </summary>
	bool OnDragStart(v6 sender, MouseEventArgs e);
	bool OnDragEnd(v6 sender, MouseEventArgs e);
	bool OnDragOver(v6 sender, v4 e);
}
