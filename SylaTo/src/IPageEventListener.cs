using System;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IPageEventListener
{
	/// <summary>
	/// Only load, resize and dirty carry their own argument types; the rest take plain EventArgs.
	/// </summary>
	bool OnPageLoaded(un page, ug e);
	bool OnPageShown(un page, EventArgs e);
	bool OnPageHidden(un page, EventArgs e);
	bool OnPageResized(un page, uh e);
	bool OnPageClosing(un page, EventArgs e);
	bool OnPageClosed(un page, EventArgs e);
	bool OnPageDirty(un page, uk e);
}
