/*
 * Declares a status page with start, finish and failure events, settable status text and read-only
 * progress.
 */
using System;

interface IStatusView : IPageBase, IEventSource, IDisposable
{
    event EventHandler Started;

    event EventHandler Finished;

    event EventHandler Failed;

    string Status { get; set; }

    int Progress { get; }

    int Interpolate(int start, int end);
}
