/*
 * Page lifecycle callbacks; loaded, resized and dirty carry their own argument types, while shown,
 * hidden, closing and closed get plain EventArgs and so learn only which page raised them.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IPageEventListener
{
	bool OnPageLoaded(PageEventSource page, PageLoadedEventArgs e);
	bool OnPageShown(PageEventSource page, EventArgs e);
	bool OnPageHidden(PageEventSource page, EventArgs e);
	bool OnPageResized(PageEventSource page, PageResizedEventArgs e);
	bool OnPageClosing(PageEventSource page, EventArgs e);
	bool OnPageClosed(PageEventSource page, EventArgs e);
	bool OnPageDirty(PageEventSource page, PageDirtyEventArgs e);
}
