/*
 * Has the same signature as ChangeEventHandler but is a separate type, so neither converts to the
 * other implicitly.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
public delegate void RefreshEventHandler(object sender, ChangeEventArgs e);
