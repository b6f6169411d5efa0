/*
 * COM-visible event delegate that carries a DataEventArgs.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
public delegate void DataEventHandler(object sender, DataEventArgs e);
