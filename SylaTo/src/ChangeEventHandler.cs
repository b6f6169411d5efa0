/*
 * Event delegate that passes a ChangeEventArgs and is visible to COM callers.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
public delegate void ChangeEventHandler(object sender, ChangeEventArgs e);
