using System.Runtime.InteropServices;

/// <summary>
/// Exposed as a delegate type, so subscribers attach methods that take InkEventArgs arguments.
/// </summary>
[ComVisible(false)]
public delegate void InkEventHandler(object sender, InkEventArgs e);
