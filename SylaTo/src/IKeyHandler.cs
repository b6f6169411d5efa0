using System.Windows.Forms;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IKeyHandler
{
	/// <summary>
	/// KeyPress receives characters, while KeyDown and KeyUp receive key codes and modifier state.
	/// </summary>
	bool OnKeyDown(vz sender, KeyEventArgs e);
	bool OnKeyPress(vz sender, KeyPressEventArgs e);
	bool OnKeyUp(vz sender, KeyEventArgs e);
}
