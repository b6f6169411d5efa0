/*
 * Mirrors a subset of the WinForms Control surface: text, geometry, cursor, font, colour, child
 * controls and mouse and layout events. The member names and signatures match Control's public
 * ones, so a Control or Form subclass can satisfy this interface implicitly. Callers then depend
 * on the interface rather than on a concrete control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public interface IVisualControl : IWin32Window
{
    string Text { get; set; }

    Point Location { get; set; }

    Rectangle Bounds { get; set; }

    Size MaximumSize { get; set; }

    Size MinimumSize { get; set; }

    Size Size { get; set; }

    int Height { get; set; }

    int Width { get; set; }

    event EventHandler Resize;

    Cursor Cursor { get; set; }

    /// <summary>
    /// Converts a point between screen and client coordinates; PointToScreen below goes the other
    /// way.
    /// </summary>
    Point PointToClient(Point p);

    Point PointToScreen(Point p);

    bool Visible { get; set; }

    /// <summary>
    /// Returns the WinForms collection type itself, so implementers must supply a real Control's
    /// child collection.
    /// </summary>
    Control.ControlCollection Controls { get; }

    event EventHandler Load;

    Font Font { get; set; }

    Color ForeColor { get; set; }

    event EventHandler LocationChanged;

    event EventHandler Move;

    event EventHandler MouseCaptureChanged;

    event MouseEventHandler MouseClick;

    event MouseEventHandler MouseDoubleClick;

    event MouseEventHandler MouseDown;

    event EventHandler MouseEnter;

    event EventHandler MouseHover;

    event EventHandler MouseLeave;

    event MouseEventHandler MouseMove;

    event MouseEventHandler MouseUp;

    event MouseEventHandler MouseWheel;
}
