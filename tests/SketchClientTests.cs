using System;
using System.IO;
using System.Linq;
using Apex.Integration.Client;
using Apex.Integration.Server;
using Xunit;

public class SketchClientTests
{
    [Fact]
    public void IntegratorReadsAreasLayersAndSubjectOfSketches()
    {
        string path = Path.GetTempFileName();
        SylaTo.SketchDocument document = AreaFigureTests.Document();
        document.ak().Add(new SylaTo.LayerProperties("S1 Walls", false));
        document.Save(path);
        ISketchClient client = new SketchClient();
        Assert.Equal(1, client.Sketch.Count);

        ISketch sketch = client.OpenToPage(path, 1);
        Assert.Equal(1, sketch.PageIndex);
        IAreaCollection areas = sketch[1].GetDefinedAreas();
        Assert.Equal(2, areas.Count);
        Assert.Equal(91, areas[0].NetArea, 9);
        Assert.Equal("4", areas[0].Tags["Rooms"]);
        Assert.Equal(2, areas[0].GetSubtractedAreas()[0].UniqueId);
        Assert.Equal(1, areas[1].SubtractedFrom.UniqueId);
        Assert.Equal(1, sketch[1].GetDefinedAreas(DefinedAreaFilter.ExcludeAutoSubtractedAreas).Count);
        sketch[1][1].Delete();
        Assert.Equal(1, sketch[1].Count);
        Assert.Equal(100, sketch[1][0].NetArea, 9);

        ISketchLayerCollection layers = sketch.GetLayers();
        layers[1].Hidden = true;
        sketch.SetLayers(layers);
        sketch.Subject.Borrower = "A. Borrower";
        sketch.Subject.Tags.Add("Lot", "12");
        sketch.Save();
        ISketch reopened = client.Open(path);
        Assert.True(reopened.GetLayers()[1].Hidden);
        Assert.Equal("A. Borrower", reopened.Subject.Borrower);
        Assert.Equal(new[] { "Lot : 12" }, reopened.Subject.Tags.Cast<ITag>().Select(t => t.ToString()));
        client.Exit();
        Assert.Null(client.Sketch);
    }

    [Fact]
    public void WindowSketchTravelsAsBase64AndExportsImages()
    {
        SketchClient client = new SketchClient();
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sketch");
        ISketch sketch = client.NewAs(path);
        Assert.Equal(Path.GetFileNameWithoutExtension(path), sketch.Name);
        ISketch copy = client.OpenFromBase64String(client.SaveAsBase64String());
        Assert.Equal(1, copy.Count);
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        client.ExportPageImages(folder, "Dpi75");
        using (System.Drawing.Image image = System.Drawing.Image.FromFile(Path.Combine(folder, "page1.png")))
        {
            Assert.Equal(new System.Drawing.Size(638, 825), image.Size);
        }
        Assert.StartsWith("iVBORw0KGgo", client.ExportPageAsBase64("Dpi75,Color"));
        client.Exit();
    }
}
