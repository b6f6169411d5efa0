/*
 * Declares a captioned integer setting with bounds, step and offset, raising ValueChanged.
 */
using System;

internal interface IReadingSet
{
    event EventHandler ValueChanged;

    string Caption { get; set; }

    int Minimum { get; set; }

    int Maximum { get; set; }

    int Step { get; set; }

    int Offset { get; set; }
}
