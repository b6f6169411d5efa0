/*
 * COM-visible event delegate that carries a SelectionEventArgs.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);
