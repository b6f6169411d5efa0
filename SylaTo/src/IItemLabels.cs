/*
 * Declares label, description and tooltip text for an item, plus highlight, dismiss and commit
 * events.
 */
using System;

interface IItemLabels : IEventSource, IDisposable, IResettable
{
    event EventHandler Highlighted;

    event EventHandler Dismissed;

    event EventHandler Committed;

    string Label { get; set; }

    string Description { get; set; }

    string Tooltip { get; set; }
}
