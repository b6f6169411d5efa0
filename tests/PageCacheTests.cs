/*
 * Writes drawing-page files in versions 1 to 3 and checks how PageCache.Load reads each one and
 * rejects a wrong type. Write lays out a header, then from version 2 two doubles for the scales,
 * then from version 3 two ints and a double. Every version ends with a block list holding one
 * block named door.
 */
using System.IO;
using Xunit;

public class PageCacheTests
{
    private static string Write(TypeIdentifier type, byte version, double xScale)
    {
        string path = Path.GetTempFileName();
        using (BinaryDataWriter writer = new BinaryDataWriter(File.Create(path), version, false))
        {
            new FileHeader { TypeID = type, Version = version }.WriteTo(writer);
            // Version 1 carries no scale fields, so Load is expected to report both scales as 1
            // whatever xScale was passed.
            if (version >= 2)
            {
                writer.Write(xScale);
                writer.Write(2.5);
            }
            if (version >= 3)
            {
                // For these version-3 values the test expects a transparent page with ExtraFlags
                // of 7.
                writer.Write(1);
                writer.Write(7);
                writer.Write(0.25);
            }
            new BlockList<Block> { new Block { Name = "door" } }.Write(writer);
        }
        return path;
    }

    [Fact]
    public void DrawingPagesOfEachVersionLoad()
    {
        PageCache v1 = PageCache.Load(Write(TypeIdentifier.Standard, 1, 3));
        Assert.Equal(1, v1.XScale);
        Assert.Equal(1, v1.YScale);
        Assert.Equal("door", v1.Blocks[0].Name);

        // A stored X scale of 0 is expected to come back as 1, while the Y scale keeps 2.5.
        PageCache v2 = PageCache.Load(Write(TypeIdentifier.Standard, 2, 0));
        Assert.Equal(1, v2.XScale);
        Assert.Equal(2.5, v2.YScale);
        Assert.False(v2.IsTransparent());

        PageCache v3 = PageCache.Load(Write(TypeIdentifier.Standard, 3, 3));
        Assert.Equal(3, v3.XScale);
        Assert.True(v3.IsTransparent());
        Assert.Equal(7, v3.ExtraFlags);
        Assert.Equal("door", v3.Blocks[0].Name);
    }

    [Fact]
    public void WrongTypeIsRejected()
    {
        // A correct layout under the sketch type id must fail with InvalidFormatException.
        Assert.Throws<InvalidFormatException>(() => PageCache.Load(Write(TypeIdentifier.Sketch, 3, 1)));
    }
}
