/*
 * Declares a titled view item that raises open, render, rename and selection events.
 */
using System;
using System.Windows.Forms;

interface ITitledItem : IViewBase, IEventSource, IDisposable, IRibbonHost2, IWin32Window
{
    event EventHandler Opened;

    event EventHandler Rendered;

    event EventHandler Renamed;

    event EventHandler Selected;

    string Title { get; set; }

    string Subtitle { get; set; }
}
