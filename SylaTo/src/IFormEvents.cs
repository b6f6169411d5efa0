/*
 * Declares the activation, closing and mouse drag, drop and hold events a form-like window
 * exposes, on top of its layout and visual-control members.
 */
using System;
using System.Windows.Forms;

public interface IFormEvents : IFormLayout, IVisualControl, IWin32Window
{
    event EventHandler Activated;

    event FormClosedEventHandler FormClosed;

    event FormClosingEventHandler FormClosing;

    event MouseEventHandler MouseDropped;

    event MouseEventHandler MouseDrag;

    event MouseEventHandler MouseHold;
}
