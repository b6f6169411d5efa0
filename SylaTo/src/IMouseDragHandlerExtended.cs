using System.Runtime.InteropServices;

/// <summary>
/// An implementer must also supply the three IMouseDragHandler methods.
/// </summary>
[ComVisible(false)]
public interface IMouseDragHandlerExtended : IMouseDragHandler
{
	bool OnDragDrop(v6 sender, v4 e);
}
