using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Apex.CAD.SceneGraph;

/// <summary>
/// Takes text dragged onto the canvas: while the drag moves it keeps the page position under the
/// cursor as its reading and shows it in the status bar, and a drop places a label with the text
/// there as one undoable edit.
/// </summary>
internal abstract class DropTargetBase
{
    private readonly ToolHost host;

    private string text;

    public readonly List<Point2D> Readings = new List<Point2D>();

    protected DropTargetBase(ToolHost host)
    {
        this.host = host;
    }

    /// <summary>
    /// Accepts text data, nothing else, and takes the first reading at the screen point.
    /// </summary>
    public bool DragEnter(IDataObject data, int x, int y)
    {
        if (data == null || !data.GetDataPresent(DataFormats.UnicodeText, true))
        {
            return false;
        }
        text = (string)data.GetData(DataFormats.UnicodeText, true);
        Readings.Clear();
        Read(host.View.PointToClient(new Point(x, y)));
        return true;
    }

    /// <summary>
    /// Takes a reading at the cursor, replacing the last one unless append, and shows it when
    /// show is set.
    /// </summary>
    public bool AddMeasurements(bool append, bool show)
    {
        if (text == null)
        {
            return false;
        }
        if (!append)
        {
            Readings.Clear();
        }
        Point2D reading = Read(host.View.PointToClient(Control.MousePosition));
        if (show)
        {
            host.Status = string.Format("Drop at {0:0.##}, {1:0.##}", reading.X, reading.Y);
        }
        return true;
    }

    public bool ResetReadings()
    {
        Readings.Clear();
        text = null;
        host.Status = "";
        return true;
    }

    /// <summary>
    /// Places a label with the dragged text at a client point of the canvas.
    /// </summary>
    public bool DragDrop(int x, int y)
    {
        if (text == null || host.Document == null)
        {
            return false;
        }
        Point2D at = Read(new Point(x, y));
        SketchLabel label = new SketchLabel { Text = text, Position = new SketchPoint(at.X, at.Y), TextSize = 12d / host.View.ZoomLevel };
        ItemList<SketchLabel> labels = host.Page.Source.Text;
        host.Document.Run(new ValueCommand<bool>(true, add =>
        {
            if (add)
            {
                labels.Add(label);
            }
            else
            {
                labels.Remove(label);
            }
            return !add;
        }));
        ResetReadings();
        return true;
    }

    private Point2D Read(Point client)
    {
        Point2D reading = host.View.ToDeviceCoords(new Point2D(client.X, client.Y));
        Readings.Add(reading);
        return reading;
    }
}
