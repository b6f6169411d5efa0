/*
 * Forwards a view's drag events to the inherited drop-target methods and returns their results;
 * drag-over and drag-leave ignore the event arguments.
 */
using System;
using System.Windows.Forms;

internal sealed class DragDropHandler : DropTargetBase, IDragDropTarget
{
    public DragDropHandler(ToolHost toolHost) : base(toolHost) { }

    public Boolean HandleDragOver(ViewContext sender, DragEventArgs dragEventArgs)
    {
        return this.AddMeasurements(false, true);
    }

    public Boolean HandleDragEnter(ViewContext sender, DragEventArgs e)
    {
        IDataObject data = e.Data;
        // Screen coordinates pass through unconverted here; acceptance shows the copy cursor,
        // rejection none.
        if (this.DragEnter(data, e.X, e.Y))
        {
            e.Effect = DragDropEffects.Copy;
            return true;
        }
        else
        {
            e.Effect = DragDropEffects.None;
            return false;
        }
    }

    public Boolean HandleDragLeave(ViewContext sender, EventArgs e)
    {
        return this.ResetReadings();
    }

    public Boolean HandleDrop(ViewContext sender, DragEventArgs dragEventArgs)
    {
        // Event coordinates are screen-based, so they are mapped into the sketch view's main
        // control first.
        System.Drawing.Point point = sender.SketchView.MainControl.PointToClient(new System.Drawing.Point(dragEventArgs.X, dragEventArgs.Y));
        return this.DragDrop(point.X, point.Y);
    }
}
