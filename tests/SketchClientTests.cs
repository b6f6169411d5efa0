/*
 * Drives the integration client in two ways: by starting the built program as a separate process
 * through SketchApplication, and in-process through SketchClient wrapping a shown form. It checks
 * that areas, tags, layers, subject data and geo-reference points are read and written through the
 * client interfaces. It also checks that file errors reach the caller as the client assembly's
 * exception type, that a sink can veto closing, and that page images export. Most tests use the
 * two-page sketch from AreaFigureTests.Document, so its areas sit on page 1.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Apex.Integration;
using Apex.Integration.Client;
using Apex.Integration.Server;
using Nexus.IntegrationWeb;
using SylaTo;
using Xunit;

public class SketchClientTests
{
    /// <summary>
    /// Starts the program that the build put beside the library, on a free port.
    /// </summary>
    private sealed class Bootstrap : IBootstrapProvider
    {
        /// <summary>
        /// The path is relative to the test output directory and must hold the built program; the
        /// client is expected to report it as AppPath.
        /// </summary>
        public static readonly string Folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../SylaTo/bin/Debug/net48"));

        public Configuration Configuration { get; } = new Configuration { Port = PortalTests.FreePort() };

        /// <summary>
        /// The program is run under mono, with the executable path quoted.
        /// </summary>
        public ProcessStartInfo ProcessInfo { get; } = new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, "SylaTo.exe") + "\"");
    }

    /// <summary>
    /// Derives from MarshalByRefObject so the started program can call back into this instance by
    /// reference.
    /// </summary>
    private sealed class Sink : MarshalByRefObject, ISketchClientSink
    {
        /// <summary>
        /// Returned from the closing callback; false vetoes the close.
        /// </summary>
        public bool Allow;

        public bool Closed;

        public bool OnApplicationClosing() { return Allow; }

        public void OnApplicationClosed() { Closed = true; }

        public void Clear() { }
    }

    private static SketchClient Client(out RibbonHostForm form)
    {
        // The form is shown before it is wrapped, and each caller exits the client at the end.
        form = new RibbonHostForm();
        form.Show();
        return new SketchClient(form);
    }

    private static IPage Page(SketchDocument document)
    {
        // Wraps page 1 of the document in a proxy, passing null as the third argument.
        return new PageProxy(document, document.GetPages().GetAt(1), null);
    }

    [Fact]
    public void IntegratorReadsAreasLayersAndSubjectOfSketches()
    {
        string path = Path.GetTempFileName();
        SketchDocument document = AreaFigureTests.Document();
        document.Layers().Add(new LayerProperties("S1 Walls", false));
        // A geo point stored with sketch X 10 is expected back as 120 through the client.
        document.GetPages().GetAt(1).Source.Georef.Points.Add(new GeoReferencePoint { SketchX = 10, SketchY = 2.5 });
        document.Save(path);
        ISketchClient client = SketchApplication.Start(new Bootstrap());
        Assert.Equal(1, client.Sketch.Count);
        Assert.Equal(Bootstrap.Folder, client.AppPath);

        ISketch sketch = client.OpenToPage(path, 1);
        Assert.Equal(1, sketch.PageIndex);
        // Net area 91 is 100 minus the 3 × 3 opening; after the opening is deleted, the remaining
        // area's net area is 100.
        IAreaCollection areas = sketch[1].GetDefinedAreas();
        Assert.Equal(2, areas.Count);
        Assert.Equal(91, areas[0].NetArea, 9);
        Assert.Equal("4", areas[0].Tags["Rooms"]);
        // Subtraction links resolve both ways: the house's subtracted area points back to id 1,
        // and the opening's parent lists id 2.
        Assert.Equal(1, areas[0].GetSubtractedAreas()[0].SubtractedFrom.UniqueId);
        Assert.Equal(2, areas[1].SubtractedFrom.GetSubtractedAreas()[0].UniqueId);
        Assert.Equal(1, sketch[1].GetDefinedAreas(DefinedAreaFilter.ExcludeAutoSubtractedAreas).Count);
        Assert.Equal(120, sketch[1].GeoReferencePoints[0].SketchX, 9);
        // Deleting area 1 leaves one area on the page.
        sketch[1][1].Delete();
        Assert.Equal(1, sketch[1].Count);
        Assert.Equal(100, sketch[1][0].NetArea, 9);

        ISketchLayerCollection layers = sketch.GetLayers();
        // Layer and subject changes are written by SetLayers and Save, and reopening the file must
        // show them.
        layers[1].Hidden = true;
        sketch.SetLayers(layers);
        sketch.Subject.Borrower = "A. Borrower";
        sketch.Subject.Tags.Add("Lot", "12");
        sketch.Save();
        ISketch reopened = client.Open(path);
        Assert.True(reopened.GetLayers()[1].Hidden);
        Assert.Equal("A. Borrower", reopened.Subject.Borrower);
        Assert.Equal(new[] { "Lot : 12" }, reopened.Subject.Tags.Cast<ITag>().Select(t => t.ToString()));

        // Once the file holds plain text, Open throws the client assembly's
        // InvalidFormatException, and OpenFromBase64String with a non-sketch string fails with the
        // same message.
        File.WriteAllText(path, "hello world");
        InvalidFormatException bad = Assert.Throws<InvalidFormatException>(() => client.Open(path));
        Assert.Equal("The file does not start with a sketch file header.", bad.Message);
        Assert.Same(typeof(ISketchClient).Assembly, bad.GetType().Assembly);
        Assert.Equal(bad.Message, Assert.Throws<InvalidFormatException>(() => client.OpenFromBase64String("aGVsbG8gd29ybGQ=")).Message);
        // Failed opens leave the single open sketch in place; Exit stops the program and clears
        // Sketch.
        Assert.Equal(1, client.Sketch.Count);
        client.Exit();
        Assert.False(client.IsAppRunning);
        Assert.Null(client.Sketch);
    }

    [Fact]
    public void AClosingThatTheSinkRefusesKeepsTheWindow()
    {
        Sink sink = new Sink();
        ISketchClient client = SketchApplication.Start(new Bootstrap(), sink);
        // The first Exit is vetoed because Allow is false, so the program keeps running with its
        // sketch; the second is allowed and reaches OnApplicationClosed.
        client.Exit();
        Assert.True(client.IsAppRunning);
        Assert.Equal(1, client.Sketch.Count);
        sink.Allow = true;
        client.Exit();
        Assert.False(client.IsAppRunning);
        Assert.True(sink.Closed);
    }

    [Fact]
    public void WindowSketchTravelsAsBase64AndExportsImages()
    {
        RibbonHostForm form;
        SketchClient client = Client(out form);
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sketch");
        ISketch sketch = client.NewAs(path);
        // NewAs names the sketch after the file name without its extension.
        Assert.Equal(Path.GetFileNameWithoutExtension(path), sketch.Name);
        // A round trip through a base64 string yields a one-page copy.
        ISketch copy = client.OpenFromBase64String(client.SaveAsBase64String());
        Assert.Equal(1, copy.Count);
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        // At 75 dpi the first page exports as 638 × 825 pixels, that is 8.5 × 75 ≈ 638 by 11 × 75
        // = 825, and its centre pixel has full red.
        client.ExportPageImages(folder, "Dpi75");
        using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(Path.Combine(folder, "page1.png")))
        {
            Assert.Equal(new System.Drawing.Size(638, 825), image.Size);
            Assert.Equal(255, image.GetPixel(319, 412).R);
        }
        // With Draft and the other options added, the centre pixel's red value is expected to drop
        // into the 150–250 range.
        client.ExportPageImages(folder, "Dpi75, Draft, Quiet, PDFA");
        using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(Path.Combine(folder, "page1.png")))
        {
            Assert.InRange(image.GetPixel(319, 412).R, 150, 250);
        }
        Assert.StartsWith("iVBORw0KGgo", client.ExportPageAsBase64("Dpi75,Color"));
        client.Exit();
    }

    [Fact]
    public void SaveAsOfTheWindowSketchThrowsToTheCaller()
    {
        RibbonHostForm form;
        SketchClient client = Client(out form);
        // The random folder does not exist, so SaveAs must let DirectoryNotFoundException reach
        // the caller.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "a.sketch");
        Assert.Throws<DirectoryNotFoundException>(() => client.Sketch.SaveAs(path));
        client.Exit();
    }

    [Fact]
    public void PageChangesAndDeletedAreasReachTheSink()
    {
        RibbonHostForm form;
        SketchClient client = Client(out form);
        form.ShowDocument(AreaFigureTests.Document());
        SketchEventSink sink = (SketchEventSink)form.Events;
        // Clear drops what was raised while the document was shown. Only the page switch and the
        // delete remain: a page change to page 1, a modification with no page or item, and the
        // removal of item 1 on page 1.
        sink.Clear();
        client.Sketch.PageIndex = 1;
        client.Sketch[1][1].Delete();
        Assert.Equal(new[] { "ViewPageChanged 1 ", "Modified  ", "AreaRemoved 1 1" }, sink.TakeAll().Select(m => new EventInfo(m)).Select(e => e.Event + " " + e.PageIndex + " " + e.ItemIndex));
        client.Exit();
    }

    [Fact]
    public void AreaTagsAreWrittenToTheSketchAsUndoableEdits()
    {
        SketchDocument document = AreaFigureTests.Document();
        IArea house = Page(document)[0];
        // Each tag edit through the proxy is its own undo step. After add, change and remove, the
        // order is Rooms then Cars, and writing and reading keeps it. One Undo restores Note only,
        // giving three tags.
        house.Tags.Add("Cars", "2");
        house.Tags["Rooms"] = "5";
        house.Tags.Remove("Note");
        Assert.Equal(new[] { "Rooms : 5", "Cars : 2" }, house.Tags.Cast<ITag>().Select(t => t.ToString()));
        MemoryStream stream = new MemoryStream();
        document.Write(stream);
        Assert.Equal(new[] { "Rooms : 5", "Cars : 2" }, Page(SketchDocument.Read(new MemoryStream(stream.ToArray())))[0].Tags.Cast<ITag>().Select(t => t.ToString()));
        document.Undo();
        Assert.Equal(3, house.Tags.Count);
        // Clear on the proxy also empties the stored area's tag list.
        house.Tags.Clear();
        Assert.Empty(document.GetPages().GetAt(1).Source.Areas[0].Tags);
    }

    [Fact]
    public void ASecondDeleteRecordsNothing()
    {
        SketchDocument document = AreaFigureTests.Document();
        IArea opening = Page(document)[1];
        // Deleting the same area twice records one edit, so one Undo restores both areas and
        // leaves nothing to undo.
        opening.Delete();
        opening.Delete();
        document.Undo();
        Assert.Equal(2, document.GetPages().GetAt(1).Source.Areas.Count);
        Assert.False(document.CanUndo());
    }

    [Fact]
    public void BreakdownShapesAreKeptInTheFile()
    {
        SketchDocument document = AreaFigureTests.Document();
        // Two breakdown shapes on the house must survive a write and read field for field, while
        // the opening has none.
        document.GetPages().GetAt(1).Source.Areas[0].Breakdown.AddRange(new[] { new BreakdownShape("Rectangle 1", 60, 10, 6, 0), new BreakdownShape("Sector 1", 40, 0, 7.14, 90) });
        MemoryStream stream = new MemoryStream();
        document.Write(stream);
        IPage page = Page(SketchDocument.Read(new MemoryStream(stream.ToArray())));
        IAreaBreakdown shapes = page[0].Breakdown();
        Assert.Equal(2, shapes.Count);
        Assert.Equal(new object[] { "Sector 1", 40d, 0d, 7.14, 90d }, new object[] { shapes[1].Name, shapes[1].Area, shapes[1].Length, shapes[1].Height, shapes[1].CentralAngle });
        Assert.Empty(page[1].Breakdown());
    }

    [Fact]
    public void TextSymbolsComeAfterTheSketchedAreas()
    {
        SketchDocument document = AreaFigureTests.Document();
        SketchPage2 source = document.GetPages().GetAt(1).Source;
        // A closed polyline of three identical vertices bounds area DOT.
        AxfPolyline dot = new AxfPolyline { Closed = true };
        dot.Vertices.AddRange(new[] { new AxfVertex(5, 5, 0), new AxfVertex(5, 5, 0), new AxfVertex(5, 5, 0) });
        source.Entities.Add(dot);
        source.Areas.Add(new Area { Id = 7, boundaryPolylineIndex = 2, Code = "DOT" });
        // Expected codes are GLA1, OPEN and PORCH: DOT is not listed, the label wrapped in
        // asterisks adds PORCH after the sketched areas with a net area of 0 and no parent, and
        // the label with one trailing asterisk adds nothing.
        source.Text.Add(new SketchLabel { Text = "*PORCH*" });
        source.Text.Add(new SketchLabel { Text = "Kitchen*" });
        IAreaCollection areas = Page(document).GetDefinedAreas();
        Assert.Equal(new[] { "GLA1", "OPEN", "PORCH" }, areas.Cast<IArea>().Select(a => a.Code));
        Assert.Equal(0, areas[2].NetArea);
        Assert.Null(areas[2].SubtractedFrom);
        // Excluding auto-subtracted areas drops OPEN and keeps PORCH.
        Assert.Equal(new[] { "GLA1", "PORCH" }, Page(document).GetDefinedAreas(DefinedAreaFilter.ExcludeAutoSubtractedAreas).Cast<IArea>().Select(a => a.Code));
    }
}
