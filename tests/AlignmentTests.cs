/*
 * Exercises the alignment overlay that snaps the cursor to guide lines and registered points on an
 * open sketch, and its tool that commits or cancels a point from device keys and mouse drags.
 * Setup builds a shown form holding one 40-unit square. It registers each given vertex both as a
 * guide and as a member of one group, rebuilds and shows the overlay, attaches the tool to input,
 * and wraps the view in the tool's snap transform. Tool events are logged as text so their order
 * and the item's X can be asserted, and every test that uses Setup disposes the form at its end.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Apex.CAD.SceneGraph;
using Apex.UI.Input;
using SylaTo;
using Xunit;

public class AlignmentTests
{
    private sealed class Setup
    {
        /// <summary>
        /// The form owns the host that the overlay, tool and view come from; disposing it ends the
        /// test's window.
        /// </summary>
        public RibbonHostForm Form = new RibbonHostForm();
        public AlignmentOverlay Overlay;
        public AlignmentOverlay.AlignmentTool Tool;
        /// <summary>
        /// Each entry is "committed " or "cancelled " followed by the item's X, in the order the
        /// events fired.
        /// </summary>
        public List<string> Events = new List<string>();

        public Setup(params Vertex2D[] points)
        {
            // The form is shown and its messages pumped before any page-to-client mapping is done
            // through the view.
            Form.Show();
            Application.DoEvents();
            SketchDocument document = SketchDocument.New();
            document.GetPages().GetAt(0).Source.Entities.Add(SketchFileTests.Square(0, 0, 40));
            Host.Open(document);
            Overlay = new AlignmentOverlay(Host);
            VertexGroup group = new VertexGroup();
            // Every point becomes a guide and joins the same group; the group is added at index 0
            // before the guides are rebuilt.
            foreach (Vertex2D point in points)
            {
                group.Add(point);
                Overlay.RegisterGuide(point);
            }
            Overlay.AddGroup(group, 0);
            Overlay.RebuildGuides();
            Overlay.ShowOverlay();
            Tool = Overlay.CreateTool();
            Tool.Committed += (s, e) => Events.Add("committed " + e.Item.X);
            Tool.Cancelled += (s, e) => Events.Add("cancelled " + e.Item.X);
            Host.Input.Attach(Tool);
            // Decorating the view with the tool's snap transform is what lets Move return snapped
            // coordinates and not only the raw mapped pixel.
            Host.View.Decorate(Tool.CreateSnapTransform());
        }

        public ToolHost Host { get { return Form.Host; } }

        /// <summary>Moves the cursor to a page point shifted by pixels; returns where it maps.</summary>
        public Point2D Move(double x, double y, int dx = 0, int dy = 0)
        {
            System.Drawing.Point client = Host.View.ToClient(new Point2D(x, y));
            client.Offset(dx, dy);
            Host.Input.MouseMove(client);
            return Host.View.ToDeviceCoords(new Point2D(client.X, client.Y));
        }
    }

    [Fact]
    public void CursorSnapsToGuidesAndPoints()
    {
        Setup s = new Setup(new Vertex2D(0, 0), new Vertex2D(40, 30));
        Point2D near = s.Move(40, 15, 4, 0);
        Assert.Equal(40, near.X);
        // Y is expected not to equal 15 at six decimals, yet to stay within two units of it, so
        // only X is pulled onto a guide.
        Assert.NotEqual(15, near.Y, 6);
        Assert.InRange(near.Y, 13, 17);
        Point2D crossing = s.Move(40, 0, 3, -3);
        Assert.Equal(new Point2D(40, 0), crossing);
        Assert.Equal(new Point2D(40, 30), s.Move(40, 30, 2, 2));
        // After Clear and a move to pixel (1,1), the same four-pixel offset is expected to leave X
        // off 40.
        s.Overlay.Clear();
        s.Host.Input.MouseMove(new System.Drawing.Point(1, 1));
        Point2D free = s.Move(40, 15, 4, 0);
        Assert.NotEqual(40, free.X);
        s.Form.Dispose();
    }

    [Fact]
    public void HitsPreferPriorityAndCommitOnlyWhenTheLinkIsIdle()
    {
        // The anchor at (10.5,10) and the vertex at (10,10) both lie under the cursor. The anchor
        // is expected to win as the constrained point, and commits report its X of 10.5.
        AlignmentAnchor anchor = new AlignmentAnchor(10.5, 10, 90, DimensionOrientation.Both, CoordinateTransform.Empty);
        Setup s = new Setup(new Vertex2D(10, 10), anchor);
        s.Move(10, 10);
        Assert.Same(anchor, s.Tool.PointOverConstrainedPoint);

        // While the serial link is expecting a response, a trigger followed by key 3 must raise no
        // event.
        s.Host.Serial.ExpectingResponse = true;
        s.Host.Device.Trigger();
        s.Host.Device.Measure(Apex.Disto.DeviceKey.Key3, 2);
        Assert.Empty(s.Events);
        // Once the link is idle, key 1 and then a trigger followed by key 3 each commit, so two
        // commits are logged and both carry the anchor's X.
        s.Host.Serial.ExpectingResponse = false;
        s.Host.Device.Measure(Apex.Disto.DeviceKey.Key1, 2);
        s.Host.Device.Trigger();
        s.Host.Device.Measure(Apex.Disto.DeviceKey.Key3, 2);
        Assert.Equal(new[] { "committed 10.5", "committed 10.5" }, s.Events);
        s.Form.Dispose();
    }

    private static void Mouse(Control canvas, string what, MouseButtons button, System.Drawing.Point at)
    {
        // Calls the protected Control handler named by what through reflection, with a single
        // click at the given client point, so the canvas reacts as it would to real input without
        // a message loop.
        typeof(Control).GetMethod(what, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(canvas, new object[] { new MouseEventArgs(button, 1, at.X, at.Y, 0) });
    }

    [Fact]
    public void MouseDragOnAPointCommitsItAndAClickCancels()
    {
        using (RibbonHostForm form = new RibbonHostForm())
        {
            form.Show();
            Application.DoEvents();
            SketchDocument document = SketchDocument.New();
            document.GetPages().GetAt(0).Source.Entities.Add(SketchFileTests.Square(0, 0, 40));
            form.ShowDocument(document);
            // Index 3 is the Tools entry, in the menu order asserted in FormTests.
            ToolStripMenuItem tools = (ToolStripMenuItem)form.MainMenuStrip.Items[3];
            tools.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "&Align").PerformClick();
            CanvasView canvas = form.Host.View;
            System.Drawing.Point at = canvas.ToClient(new Point2D(40, 40));
            Mouse(canvas, "OnMouseMove", MouseButtons.None, at);
            Mouse(canvas, "OnMouseDown", MouseButtons.Left, at);
            at.Offset(8, 3);
            Mouse(canvas, "OnMouseMove", MouseButtons.Left, at);
            Mouse(canvas, "OnMouseUp", MouseButtons.Left, at);
            Assert.Equal("Reference point 40, 40", form.Host.Status);

            at = canvas.ToClient(new Point2D(0, 0));
            Mouse(canvas, "OnMouseMove", MouseButtons.None, at);
            Mouse(canvas, "OnMouseDown", MouseButtons.Left, at);
            Mouse(canvas, "OnMouseUp", MouseButtons.Left, at);
            Assert.Equal("", form.Host.Status);
            Assert.Single(form.Host.Pen.Strokes);
        }
    }

    [Fact]
    public void FindPointAtTakesTheNearestOtherPoint()
    {
        Setup s = new Setup(new Vertex2D(0, 0), new Vertex2D(1, 1), new Vertex2D(3, 0));
        // With a tolerance of 2 on each axis, a query at (0,0) skips the point at the query itself
        // and returns (1,1). At (2.5,0) the nearer (3,0) wins, and at (10,10) nothing is in range
        // until (10,11) is added.
        CoordinateTransform tolerance = new CoordinateTransform(2, 2);
        Assert.Equal(1, s.Overlay.FindPointAt(new Point2D(0, 0), tolerance).X);
        Assert.Equal(3, s.Overlay.FindPointAt(new Point2D(2.5, 0), tolerance).X);
        Assert.Null(s.Overlay.FindPointAt(new Point2D(10, 10), tolerance));
        s.Overlay.AddPoint(new Vertex2D(10, 11), 0);
        Assert.Equal(11, s.Overlay.FindPointAt(new Point2D(10, 10), tolerance).Y);
        s.Form.Dispose();
    }
}
