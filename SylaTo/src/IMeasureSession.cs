/*
 * Describes an interactive measuring session hosted in a window. It exposes settings, tool state,
 * the current selection and drawing tool, and it accepts points and requests. It raises events
 * when the view is handled or a measurement is taken.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal interface IMeasureSession : IEditable, IVisualControl, IWin32Window, IValidatable, IZoomable, IEventSource, IDisposable
{
    ISettingsSource Settings { get; }

    IToolState ToolState { get; }

    bool IsActive { get; set; }

    /// <summary>
    /// Unlike IsActive, this has only a getter, so callers cannot change the lock through this
    /// interface.
    /// </summary>
    bool IsLocked { get; }

    SylaTo.Selection Selection { get; }

    IDrawingTool Tool { get; }

    event IViewHandler ViewHandled;

    event EventHandler<MeasureEventArgs> Measured;

    bool HasPendingChanges();

    bool CanRedo();

    /// <summary>
    /// Returns whether the point was accepted, so callers need no exception handling for rejection.
    /// </summary>
    bool TryAddPoint(IMeasurePoint point);

    void Reset();

    void Finish();

    void Attach(Apex.Disto.IMeasuringDevice device);

    void Submit(IMeasureRequest request);

    void Cancel();

    bool Validate();

    Color HighlightColor { get; set; }
}
