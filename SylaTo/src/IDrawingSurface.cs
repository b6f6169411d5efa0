/*
 * Internal drawing surface offering its native handle, a tag, add and remove pairs for paint and
 * resize handlers, a dirty check and client-point conversion.
 */
using System;
using System.Drawing;

internal interface IDrawingSurface
{
	IntPtr GetHandle();
	object GetTag();
	void AddPaintHandler(EventHandler handler);
	void RemovePaintHandler(EventHandler handler);
	void AddResizeHandler(EventHandler handler);
	void RemoveResizeHandler(EventHandler handler);
	bool IsDirty();
	Point ToClient(Point point);
}
