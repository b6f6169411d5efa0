/*
 * Key down and key up get KeyEventArgs, while key press gets the typed character through
 * KeyPressEventArgs.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IKeyHandler
{
	bool OnKeyDown(KeyEventSource sender, KeyEventArgs e);
	bool OnKeyPress(KeyEventSource sender, KeyPressEventArgs e);
	bool OnKeyUp(KeyEventSource sender, KeyEventArgs e);
}
