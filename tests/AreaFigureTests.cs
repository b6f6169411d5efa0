/*
 * Builds a two-page sketch whose added page holds a 10-unit square area and a 3-unit square
 * opening subtracted from it. The tests check the derived figures and the export records drawn
 * from that sketch. Document is shared with the client tests, so changing its shapes or ids
 * changes their expected numbers too.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Nexus.IntegrationWeb;
using SylaTo;
using Xunit;

public class AreaFigureTests
{
    internal static SketchDocument Document()
    {
        SketchDocument document = SketchDocument.New();
        SketchPage2 page = new SketchPage2();
        page.Entities.Add(SketchFileTests.Square(0, 0, 10));
        page.Entities.Add(SketchFileTests.Square(1, 1, 3));
        // Area 5 is bounded by polyline 0 and has a wall height of 8. Area 6 is bounded by
        // polyline 1, has a multiplier of -1 and names area 5 as the area it is subtracted from.
        Area house = new Area { Id = 5, boundaryPolylineIndex = 0, Code = "GLA1", Multiplier = 1, WallHeight = 8, UserDefined = true };
        house.Tags.Add(new AreaTag("Rooms", "4"));
        house.Tags.Add(new AreaTag("Note", null));
        page.Areas.Add(house);
        page.Areas.Add(new Area { Id = 6, boundaryPolylineIndex = 1, Code = "OPEN", Multiplier = -1, SubtractedFromId = 5 });
        document.AddPage(page);
        return document;
    }

    [Fact]
    public void FiguresOfAKnownPolygon()
    {
        SketchArea house = Document().GetPages().GetAt(1).Areas.GetAt(0);
        Assert.Equal(100, house.BaseArea, 9);
        Assert.Equal(40, house.Perimeter, 9);
        Assert.Equal(91, house.NetArea, 9);
        Assert.Equal(320, house.WallArea, 9);
        Assert.Equal(1, house.Sign);
        Assert.Equal(-1, house.SubtractedAreas.Single().Sign);
    }

    [Fact]
    public void DefinedAreaDataOfASketch()
    {
        SketchDocument document = Document();
        // Stored ids 5 and 6 are expected to export as unique ids 1 and 2 on page index 1. The
        // null-valued tag comes out as an empty string, and the opening's net area is −9.
        DefinedAreaData[] areas = DefinedAreaData.FromSketch(document);
        Assert.Equal(2, areas.Length);
        Assert.Equal(1, areas[0].PageIndex);
        Assert.Equal(1, areas[0].UniqueId);
        Assert.Equal(new[] { 2 }, areas[0].SubtractedAreaIds);
        Assert.Equal(new[] { "Note", "" }, areas[0].Tags[1]);
        Assert.Equal(1, areas[1].SubtractedFromAreaId);
        Assert.Null(areas[1].Tags);
        Assert.Equal(-9, areas[1].NetArea);

        JArray json = JArray.Parse(DefinedAreaData.ToJson(document));
        // The opening subtracts nothing, so its JSON carries no SubtractedAreaIds key at all.
        Assert.Null(json[1]["SubtractedAreaIds"]);
        Assert.Equal(1, (int)json[1]["PageIndex"]);

        SketchInfo info = SketchInfo.FromSketch(document);
        Assert.Equal("Feet", info.Units);
        // The page count of 2 covers the page that New creates plus the one added in Document.
        Assert.Equal(2, info.PageCount);
    }
}
