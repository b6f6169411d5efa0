/*
 * Renders scenes into bitmaps through a DrawingView over a target of 200 × 100 pixels at 96 dpi by
 * default. It checks colors, line widths, view fitting, coordinate round trips, the grid step and
 * hit testing, and that a saved zoom and pan survive reopening. The assertions sample single
 * pixels, so the geometry in Scene and each view setting decide which pixels must be background,
 * line or shading.
 */
using System.Drawing;
using System.Linq;
using Apex.CAD.SceneGraph;
using Xunit;

public class DrawingViewTests
{
    private static DrawingView View(int width = 200, int height = 100, float dpi = 96f)
    {
        // The dpi argument is used for both axes of the target.
        return new DrawingView(new RenderTarget(new Rectangle(0, 0, width, height), new SizeF(dpi, dpi)));
    }

    private static EntityContext Scene()
    {
        // One red horizontal line from (20,50) to (180,50), colored by a modifier on the context.
        EntityContext scene = new EntityContext("scene");
        scene.Modifiers.Add(new ColorCommand(Color.Red));
        scene.Entities.Add(new Polyline2(new[] { new Point2D(20, 50), new Point2D(180, 50) }, false));
        return scene;
    }

    [Fact]
    public void PageRendersOnABitmapWithBackgroundLineAndPrintAreaShading()
    {
        DrawingView view = View();
        // With this origin and world size, pixel (60,20) is expected to be white and (60,49) red
        // from the line. Pixel (150,20) is expected to be a light grey with equal red and blue,
        // the print-area shading.
        view.WorldOrigin = new Point2D(10, -10);
        view.WorldSize = new CoordinateTransform(100 / 96d, 200 / 96d);
        using (Bitmap bitmap = new Bitmap(200, 100))
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            view.Render(Scene(), Color.White, graphics);
            Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(60, 20).ToArgb());
            Color line = bitmap.GetPixel(60, 49);
            Assert.True(line.R > 200 && line.G < 80, line.ToString());
            Color shaded = bitmap.GetPixel(150, 20);
            Assert.True(shaded.R < 255 && shaded.R > 200 && shaded.R == shaded.B, shaded.ToString());
        }

        SylaTo.SketchDocument document = SylaTo.SketchDocument.New();
        document.GetPages().GetAt(0).Source.Entities.Add(SketchFileTests.Square(0, 0, 40));
        EntityContext page = new PageScene(document, document.GetPages().GetAt(0)).Root;
        view = View();
        // Fitting the page with pan and zoom and a 0.1 margin is expected to put the square's
        // outline somewhere on row 50 while its centre pixel stays white.
        view.FitTo(page, ViewChangeFlags.Pan | ViewChangeFlags.AdjustZoom, 0.1f);
        using (Bitmap bitmap = new Bitmap(200, 100))
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            view.Render(page, Color.White, graphics);
            Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(100, 50).ToArgb());
            Assert.Contains(Enumerable.Range(0, 200), x => bitmap.GetPixel(x, 50).R < 80);
        }
    }

    [Fact]
    public void LaterCommandsWinAndDeviceWidthsHoldInsideBlocks()
    {
        EntityContext scene = new EntityContext("scene");
        scene.Modifiers.Add(new ColorCommand(Color.Red), new ColorCommand(Color.Blue), new LineWidthCommand(6, Space.Device));
        scene.Entities.Add(new Polyline2(new[] { new Point2D(20, 70), new Point2D(80, 70) }, false));
        BlockReference block = new BlockReference("block", new Vertex2D(100, 0), new CoordinateTransform(2, 2), Apex.CAD.Angle.Zero);
        block.Modifiers.Add(new LineWidthCommand(6, Space.Device));
        block.Entities.Add(new Polyline2(new[] { new Point2D(0, 15), new Point2D(40, 15) }, false));
        scene.AddChild(block);
        using (Bitmap bitmap = new Bitmap(200, 100))
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            View().Render(scene, Color.White, graphics);
            // Counts, down one pixel column, the pixels that are strongly blue and weakly red.
            System.Func<int, int> blueRows = x => Enumerable.Range(0, 100).Select(y => bitmap.GetPixel(x, y)).Count(c => c.B > 200 && c.R < 100);
            int outer = blueRows(50);
            int inBlock = blueRows(150);
            Assert.InRange(outer, 5, 7);
            Assert.Equal(outer, inBlock);
        }
    }

    [Fact]
    public void SavedViewOpensAgain()
    {
        string path = System.IO.Path.GetTempFileName();
        Point2D middle;
        using (RibbonHostForm form = new RibbonHostForm())
        {
            form.Show();
            SylaTo.SketchDocument document = SylaTo.SketchDocument.New();
            document.GetPages().GetAt(0).Source.Entities.Add(SketchFileTests.Square(0, 0, 40));
            form.ShowDocument(document);
            DrawingView view = form.Host.View.Drawing;
            view.ZoomFactor *= 3f;
            view.ViewCenter = view.ViewCenter.Offset(new CoordinateTransform(5, -2));
            // The point compared after reopening is ViewCenter offset by half of ViewSize.
            middle = view.ViewCenter.Offset(CoordinateTransform.Scale(0.5, view.ViewSize));
            form.SaveDocument(path);
        }
        using (RibbonHostForm form = new RibbonHostForm())
        {
            form.Show();
            form.OpenFile(path);
            DrawingView view = form.Host.View.Drawing;
            Point2D opened = view.ViewCenter.Offset(CoordinateTransform.Scale(0.5, view.ViewSize));
            Assert.Equal(form.Host.Page.Source.ViewZoom, view.ZoomFactor);
            Assert.Equal(middle.X, opened.X, 1);
            Assert.Equal(middle.Y, opened.Y, 1);
        }
    }

    [Fact]
    public void FitToZoomsAndPansOntoTheExtents()
    {
        DrawingView view = View();
        // Extents of 50 × 25 in a 200 × 100 view give zoom 4, since 200 / 50 = 100 / 25 = 4. This
        // is reported as Pan with ZoomIn, and the units per width stay at 96.
        ViewChangeFlags flags = view.FitTo(0, 0, 50, 25, ViewChangeFlags.Pan | ViewChangeFlags.AdjustZoom, 0f);
        Assert.Equal(ViewChangeFlags.Pan | ViewChangeFlags.ZoomIn, flags);
        Assert.Equal(4f, view.ZoomFactor, 3);
        Assert.Equal(96f, view.UnitsPerWidth);
        // An infinite extent changes nothing and returns None.
        Assert.Equal(ViewChangeFlags.None, view.FitTo(double.PositiveInfinity, 0, 0, 0, ViewChangeFlags.Pan, 0f));

        // A 400 × 100 extent with only UnitsIncreased allowed returns that flag alone.
        flags = View().FitTo(0, 0, 400, 100, ViewChangeFlags.UnitsIncreased, 0f);
        Assert.Equal(ViewChangeFlags.UnitsIncreased, flags);
    }

    [Fact]
    public void EyeToDeviceAndBackKeepsThePoint()
    {
        DrawingView view = View();
        view.ZoomFactor = 2.5f;
        Point2D eye = new Point2D(12.25, -3.5);
        Point2D device = view.Transform(Space.Device, Space.Eye, eye);
        // Eye to device and back at zoom 2.5 must return the point to nine decimals.
        Point2D back = view.Transform(Space.Eye, Space.Device, device);
        Assert.Equal(eye.X, back.X, 9);
        Assert.Equal(eye.Y, back.Y, 9);
        // Eye origin maps to device pixel (0,99), the bottom row of the 100-pixel target, so the Y
        // axis is flipped between the two spaces.
        Assert.Equal(new Point2D(0, 99), View().Transform(Space.Device, Space.Eye, new Point2D(0, 0)));
    }

    [Fact]
    public void GridStepFollowsTheCommentsExample()
    {
        DrawingView view = View(1000, 500, 1000f);
        // A 1000 × 500 target at 1000 dpi, shown over its whole device rectangle with the
        // arguments 1000 and 1 from the origin, is expected to give a grid step of 100.
        view.ViewShow(view.DeviceRectangle, 1000f, 1f, Point2D.Origin);
        Assert.Equal(100f, view.GridStepScale);
    }

    [Fact]
    public void FindItemsFindsTheLineUnderAPoint()
    {
        DrawingView view = View();
        EntityContext scene = Scene();
        // The line lies at y = 50, so a probe at (100,52) hits it and one at (100,90) does not.
        Assert.Single(view.FindItems(scene, new Point2D(100, 52)));
        Assert.Empty(view.FindItems(scene, new Point2D(100, 90)));
    }

    [Fact]
    public void CadLineIsBuiltThroughOneTransform()
    {
        CadLine line = new CadLine(new LineDefinition(1, 2, 3, 4));
        line.CadEntity = new LineSnapshot { Layer = "S1 Walls" };
        // Building with scale (2,3) multiplies each coordinate: (1,2) becomes (2,6) and (3,4)
        // becomes (6,12), and the layer name is carried over.
        LineSnapshot built = (LineSnapshot)line.BuildGeometry(new CoordinateTransform(2, 3));
        Assert.Equal(new double[] { 2, 6, 6, 12 }, new[] { built.a.X, built.a.Y, built.b.X, built.b.Y });
        Assert.Equal("S1 Walls", built.Layer);
    }
}
