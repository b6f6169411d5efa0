/*
 * Declares a delegate type for handlers that receive ViewHandledEventArgs.
 */
using System.Runtime.InteropServices;

/// <summary>
/// ComVisible(false) keeps this delegate hidden from COM callers.
/// </summary>
[ComVisible(false)]
public delegate void IViewHandler(object sender, ViewHandledEventArgs e);
