using System;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IDragDropTarget
{
	/// <summary>
	/// DragEventArgs is fully qualified because this file does not import Windows Forms;
	/// OnDragCancel gets only plain EventArgs.
	/// </summary>
	bool OnDragEnterItem(ViewContext context, System.Windows.Forms.DragEventArgs e);
	bool OnDragLeaveItem(ViewContext context, System.Windows.Forms.DragEventArgs e);
	bool OnDragCancel(ViewContext context, EventArgs e);
	bool OnDropItem(ViewContext context, System.Windows.Forms.DragEventArgs e);
}
