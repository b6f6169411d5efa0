using System;
using System.IO;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

/// <summary> Drawing page read from a file. </summary>
[Serializable]
[ComVisible(false)]
public sealed class PageCache : ContentBase
{
    /// <summary> Drawing blocks of the page. </summary>
    [JsonProperty("Blocks")] public BlockList<Block> Blocks { get; private set; }
    /// <summary> Horizontal scale. </summary>
    [JsonProperty("XScale")] public double XScale = 1;
    /// <summary> Vertical scale. </summary>
    [JsonProperty("YScale")] public double YScale = 1;
    /// <summary> Header read from the start of the file. </summary>
    public readonly FileHeader Header = new FileHeader();
    [JsonProperty("Transparent")]
    int transparent;
    public int ExtraFlags;
    double extraValue;
    /// <summary> Whether the page background is transparent. </summary>
    public bool IsTransparent() => transparent != 0;

    private PageCache ()
    {
    }
    /// <summary> Reads a drawing page file. </summary>
    /// <param name="path">Path of the file.</param>
    /// <returns>Instance containing the page to work with.</returns>
    public static PageCache Load (string path)
    {
        PageCache page = new PageCache();
        using (Stream stream = File.OpenRead(path))
        using (BinaryDataReader reader = new BinaryDataReader(stream, false))
        {
            FileHeader header = page.Header;
            // The type check below relies on the header being read first.
            header.ReadInFrom(reader, -1);

            TypeIdentifier typeID = header.TypeID;
            if (typeID != TypeIdentifier.Standard)
                throw new InvalidFormatException($"Invalid type identifier: {typeID}");

            byte ver = header.Version;
            // Version 2 and later store the two scales right after the header, and version 3 adds
            // transparency, extra flags and an extra value after them; fields absent from older
            // files keep their defaults.
            if (ver >= 2)
            {
                double xScale = reader.ReadDouble(),
                    yScale = reader.ReadDouble();
                // A stored scale of zero means unset and becomes 1, so a file with 0 and 2.5 loads
                // as XScale 1, YScale 2.5.
                page.XScale = xScale != 0 ? xScale : 1;
                page.YScale = yScale != 0 ? yScale : 1;
                if (ver >= 3)
                {
                    page.transparent = reader.ReadInt32();
                    page.ExtraFlags = reader.ReadInt32();
                    page.extraValue = reader.ReadDouble();
                }
            }

            // Blocks always follow the optional fields, so those must be read first to reach the
            // block data.
            page.Blocks = BlockList<Block>.Read(reader, r => new Block(r));
        }

        return page;
    }
}
