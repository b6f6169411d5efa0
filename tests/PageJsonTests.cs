/*
 * Serializes a sample page to JSON with nulls omitted, reads it back and checks the converter
 * rules for entities. A body without Scale is rejected, an entity with only X becomes a vertex,
 * and an unknown CadID raises NotImplementedException.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Xunit;

public class PageJsonTests
{
    private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };

    [Fact]
    public void PageJsonReadsBackEqual()
    {
        string json = JsonConvert.SerializeObject(SketchFileTests.Page(), Settings);
        SketchPage2 page = JsonConvert.DeserializeObject<SketchPage2>(json);
        Assert.Equal(8.5, page.PrintWidth);
        Assert.Equal("Kitchen", page.Text[0].Text);
        Assert.Equal(4, ((AxfPolyline)page.Entities[0]).Vertices.Count);
        Assert.Equal(3, ((LineSnapshot)page.Entities[1]).b.X);
        Assert.Equal(new byte[] { 1, 2, 3 }, page.BackgroundImage.Image);
        // Serializing the read page must give the identical string, so every field read back is
        // written again in the same form.
        Assert.Equal(json, JsonConvert.SerializeObject(page, Settings));
    }

    [Fact]
    public void JsonRulesOfPagesAndEntities()
    {
        Assert.Throws<JsonSerializationException>(() => JsonConvert.DeserializeObject<SketchPage2>("{\"PrintHeight\":1,\"PrintWidth\":1}"));
        SketchPage2 page = JsonConvert.DeserializeObject<SketchPage2>("{\"PrintHeight\":1,\"PrintWidth\":1,\"Scale\":96,\"Entities\":[{\"X\":4}]}");
        Assert.Equal(4, ((AxfVertex)page.Entities[0]).X);
        Assert.Throws<NotImplementedException>(() => JsonConvert.DeserializeObject<SketchPage2>("{\"PrintHeight\":1,\"PrintWidth\":1,\"Scale\":96,\"Entities\":[{\"CadID\":99}]}"));
    }
}
