/*
 * Round-trips sketch pages and documents through the binary writer and reader to check which
 * fields survive. Page builds one fully populated page. WritePage writes a file header and then
 * the page, both at the same format version. ReadPage reads the header first and passes its
 * version to the page reader, so the tests can show what each version stores. They also cover how
 * area boundaries are remapped, how label fonts depend on the creator, and how damaged input
 * fails.
 */
using System;
using System.IO;
using System.Linq;
using SylaTo;
using SylaTo.Axf;
using Xunit;

public class SketchFileTests
{
    /// <summary>
    /// Builds a closed square from four vertices at z 0, starting at (x, y) and going
    /// counterclockwise, so (0, 0, 10) reaches (10, 10).
    /// </summary>
    internal static AxfPolyline Square(double x, double y, double side)
    {
        AxfPolyline p = new AxfPolyline { Closed = true };
        p.Vertices.AddRange(new[] { new AxfVertex(x, y, 0), new AxfVertex(x + side, y, 0), new AxfVertex(x + side, y + side, 0), new AxfVertex(x, y + side, 0) });
        return p;
    }

    internal static SketchPage2 Page()
    {
        // Sets every field the tests check afterwards; the area's boundary index 0 points at the
        // square, which is added before the line.
        SketchPage2 page = new SketchPage2 { PrintWidth = 8.5, PrintHeight = 11, FilterFreeForm = 3, ViewZoom = 2.5f, ViewCenter = new SketchPoint(10, 20) };
        page.Entities.Add(Square(0, 0, 10));
        page.Entities.Add(new LineSnapshot { a = new AxfVertex(1, 2, 0), b = new AxfVertex(3, 4, 0), Layer = "S1 F2 Walls" });
        page.Areas.Add(new Area { Id = 1, boundaryPolylineIndex = 0, Code = "GLA1", Name = "First floor" });
        page.Text.Add(new SketchLabel { Text = "Kitchen", Position = new SketchPoint(5, 5), TextSize = 2, Property = new SketchLabel.LabelProperty { FontName = "Arial" } });
        page.BackgroundImage = new BackgroundImageSettings { Image = new byte[] { 1, 2, 3 }, Position = new SketchPoint(1, 2), Rotation = 0.5 };
        return page;
    }

    internal static byte[] WritePage(SketchPage2 page, byte version, string creator = "TEST")
    {
        MemoryStream stream = new MemoryStream();
        // The header and the page are written with the same version byte, so the reader can take
        // the page version from the header.
        using (BinaryDataWriter writer = new BinaryDataWriter(stream, version, true))
        {
            new FileHeader { TypeID = TypeIdentifier.Sketch, Version = version, Creator = creator }.WriteTo(writer);
            ((IPageSerializable)page).Write(writer);
        }
        return stream.ToArray();
    }

    internal static SketchPage2 ReadPage(byte[] data)
    {
        using (BinaryDataReader reader = new BinaryDataReader(new MemoryStream(data), false))
        {
            FileHeader header = new FileHeader();
            header.ReadInFrom(reader, -1);
            // The page version comes from the header just read, never from the caller.
            return SketchPage2.Read(reader, header.Version);
        }
    }

    [Fact]
    public void SketchWithTwoPagesReadsBackEqual()
    {
        // The new document already holds one page, so after AddPage there are two and the filled
        // page is at index 1.
        SketchDocument document = SketchDocument.New();
        document.SetUnits(SketchUnit.Meter);
        document.AddPage(Page());
        MemoryStream stream = new MemoryStream();
        document.Write(stream);
        SketchDocument read = SketchDocument.Read(new MemoryStream(stream.ToArray()));

        Assert.Equal(SketchUnit.Meter, read.GetUnits());
        Assert.Equal(2, read.GetPages().Count);
        SketchPage2 page = read.GetPages().GetAt(1).Source;
        Assert.Equal(2.5f, page.ViewZoom);
        Assert.Equal(20, page.ViewCenter.Y);
        Assert.Equal(3, page.FilterFreeForm);
        Assert.Equal("GLA1", page.Areas[0].Code);
        Assert.Equal("Arial", page.Text[0].Property.FontName);
        Assert.Equal(new double[] { 1, 2, 3, 4 }, new[] { ((LineSnapshot)page.Entities[1]).a.X, ((LineSnapshot)page.Entities[1]).a.Y, ((LineSnapshot)page.Entities[1]).b.X, ((LineSnapshot)page.Entities[1]).b.Y });
        Assert.Equal(new byte[] { 1, 2, 3 }, page.BackgroundImage.Image);
        Assert.Equal(0.5, page.BackgroundImage.Rotation);
        Assert.Equal(2, page.BackgroundImage.Position.Y);
    }

    [Fact]
    public void VersionGatesDecideWhichFieldsAreStored()
    {
        // At version 14 the filter, zoom and background image are not stored: they read back as 0,
        // NaN and null, while print width still survives.
        SketchPage2 old = ReadPage(WritePage(Page(), 14));
        Assert.Equal(0, old.FilterFreeForm);
        Assert.True(float.IsNaN(old.ViewZoom));
        Assert.Null(old.BackgroundImage);
        Assert.Equal(8.5, old.PrintWidth);

        SketchPage2 current = ReadPage(WritePage(Page(), 37));
        Assert.Equal(2.5f, current.ViewZoom);
        Assert.Equal(3, current.FilterFreeForm);
    }

    /// <summary>
    /// Entity 0 is a line and entities 1 and 2 are squares, so only indexes 1 and 2 name polylines;
    /// ids count up from 1.
    /// </summary>
    private static SketchPage2 WithAreas(params int[] boundaries)
    {
        SketchPage2 page = new SketchPage2();
        page.Entities.Add(new LineSnapshot());
        page.Entities.Add(Square(0, 0, 1));
        page.Entities.Add(Square(2, 0, 1));
        for (int i = 0; i < boundaries.Length; i++)
        {
            page.Areas.Add(new Area { Id = i + 1, boundaryPolylineIndex = boundaries[i] });
        }
        return ReadPage(WritePage(page, 37));
    }

    [Fact]
    public void AreaBoundaryIndexesAreMappedOntoPolylines()
    {
        // Both 1,2 and 2,3 read back as 1,2, so the stored indexes are mapped onto the two
        // polylines rather than kept as written.
        Assert.Equal(new[] { 1, 2 }, WithAreas(1, 2).Areas.Select(a => a.boundaryPolylineIndex));
        Assert.Equal(new[] { 1, 2 }, WithAreas(2, 3).Areas.Select(a => a.boundaryPolylineIndex));
        // Two areas on the same boundary come back as a single area with id 1.
        Assert.Equal(new[] { 1 }, WithAreas(1, 1).Areas.Select(a => a.Id == 1 ? a.boundaryPolylineIndex : -1));
        // Index 4 is past the entities, -1 is negative and 0 names the line; each one is rejected
        // as a format error.
        Assert.Throws<InvalidFormatException>(() => WithAreas(4));
        Assert.Throws<InvalidFormatException>(() => WithAreas(-1));
        Assert.Throws<InvalidFormatException>(() => WithAreas(1, 0));
    }

    [Fact]
    public void LabelsFromListedCreatorsGetTahomaScaledToThePage()
    {
        // With creator msketch2 the label reads back as Tahoma at a scaled size, compared to nine
        // places; with the default creator it stays Arial.
        SketchPage2 page = ReadPage(WritePage(Page(), 37, "msketch2"));
        Assert.Equal("Tahoma", page.Text[0].Property.FontName);
        Assert.Equal(1.3888888992369175, page.Text[0].TextSize, 9);
        Assert.Equal("Arial", ReadPage(WritePage(Page(), 37)).Text[0].Property.FontName);
    }

    [Fact]
    public void BadFilesGiveInvalidFormatException()
    {
        Assert.Throws<InvalidFormatException>(() => SketchDocument.Read(new MemoryStream(new byte[] { 1, 2, 3, 4, 5 })));
        byte[] data = WritePage(Page(), 37);
        // Dropping the last ten bytes must give InvalidFormatException, not an end-of-stream
        // error.
        Assert.Throws<InvalidFormatException>(() => ReadPage(data.Take(data.Length - 10).ToArray()));
    }
}
