/*
 * Drives the canvas drop target directly with hand-built DragEventArgs. It checks that dropped
 * Unicode text becomes an undoable label at the drop point, and that other data is refused.
 * Positions are passed in screen coordinates, and the label's page position is mapped back to
 * client pixels for the comparison.
 */
using System;
using System.Windows.Forms;
using Apex.CAD.SceneGraph;
using Xunit;

public class DragDropTests
{
    private static DragEventArgs Drag(IDataObject data, int x, int y)
    {
        // The args carry no key state, allow every effect and start with None, so any effect seen
        // afterwards was set by the handler.
        return new DragEventArgs(data, 0, x, y, DragDropEffects.All, DragDropEffects.None);
    }

    [Fact]
    public void DroppedTextBecomesALabelAtTheDropPoint()
    {
        using (RibbonHostForm form = new RibbonHostForm())
        {
            form.Show();
            Application.DoEvents();
            ToolHost host = form.Host;
            IDragDropTarget target = host.View.DropTarget;
            ViewContext context = new ViewContext(host.View);
            // Client pixel (120,80) is converted to screen coordinates, and the label is expected
            // to map back to exactly that pixel.
            System.Drawing.Point screen = host.View.PointToScreen(new System.Drawing.Point(120, 80));
            DragEventArgs e = Drag(new DataObject(DataFormats.UnicodeText, "Porch"), screen.X, screen.Y);
            Assert.True(target.HandleDragEnter(context, e));
            Assert.Equal(DragDropEffects.Copy, e.Effect);
            Assert.True(target.HandleDragOver(context, e));
            // Messages are pumped after the over and drop calls so posted work finishes before the
            // page is read.
            Application.DoEvents();
            Assert.True(target.HandleDrop(context, e));
            Application.DoEvents();

            SketchLabel label = host.Page.Source.Text[0];
            Assert.Equal("Porch", label.Text);
            Assert.Equal(new System.Drawing.Point(120, 80), host.View.ToClient(new Point2D(label.Position.X, label.Position.Y)));
            // A single Undo removes the label, so the drop counts as one edit.
            host.Document.Undo();
            Assert.Empty(host.Page.Source.Text);
        }
    }

    [Fact]
    public void OtherDataIsRefusedAndLeavingDropsTheReadings()
    {
        using (RibbonHostForm form = new RibbonHostForm())
        {
            ToolHost host = form.Host;
            // This form is never shown, yet its handler still refuses a bitmap and leaves the
            // effect at None.
            DragDropHandler handler = (DragDropHandler)host.View.DropTarget;
            ViewContext context = new ViewContext(host.View);
            DragEventArgs bitmap = Drag(new DataObject(DataFormats.Bitmap, new System.Drawing.Bitmap(1, 1)), 0, 0);
            Assert.False(handler.HandleDragEnter(context, bitmap));
            Assert.Equal(DragDropEffects.None, bitmap.Effect);

            Assert.True(handler.HandleDragEnter(context, Drag(new DataObject(DataFormats.UnicodeText, "x"), 5, 5)));
            // Entering with text fills Readings and leaving empties them; a later drop with no
            // data object returns false and adds no label.
            Assert.NotEmpty(handler.Readings);
            handler.HandleDragLeave(context, EventArgs.Empty);
            Assert.Empty(handler.Readings);
            Assert.False(handler.HandleDrop(context, Drag(null, 5, 5)));
            Assert.Empty(host.Page.Source.Text);
        }
    }
}
