using System;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IDragDropTarget
{
	/// <summary>
	/// DragEventArgs is fully qualified because this file does not import Windows Forms;
	/// HandleDragLeave gets only plain EventArgs.
	/// </summary>
	bool HandleDragEnter(ViewContext context, System.Windows.Forms.DragEventArgs e);
	bool HandleDragOver(ViewContext context, System.Windows.Forms.DragEventArgs e);
	bool HandleDragLeave(ViewContext context, EventArgs e);
	bool HandleDrop(ViewContext context, System.Windows.Forms.DragEventArgs e);
}
