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
        PageCache autocad = new PageCache();
        using (Stream str = File.OpenRead(path))
        using (BinaryDataReader hlp = new BinaryDataReader(str, false))
        {
            FileHeader sh = autocad.Header;
            // The type check below relies on the header being read first.
            sh.ReadInFrom(hlp, -1);

            TypeIdentifier typeID = sh.TypeID;
            if (typeID != TypeIdentifier.Standard)
                throw new InvalidFormatException($"Invalid type identifier: {typeID}");

            byte ver = sh.Version;
            // Version 2 and later store the two scales right after the header, and version 3 adds
            // transparency, extra flags and an extra value after them; fields absent from older
            // files keep their defaults.
            if (ver >= 2)
            {
                double scale1 = hlp.ReadDouble(),
                    scale2 = hlp.ReadDouble();
                // A stored scale of zero means unset and becomes 1, so a file with 0 and 2.5 loads
                // as XScale 1, YScale 2.5.
                autocad.XScale = scale1 != 0 ? scale1 : 1;
                autocad.YScale = scale2 != 0 ? scale2 : 1;
                if (ver >= 3)
                {
                    autocad.transparent = hlp.ReadInt32();
                    autocad.ExtraFlags = hlp.ReadInt32();
                    autocad.extraValue = hlp.ReadDouble();
                }
            }

            // Blocks always follow the optional fields, so those must be read first to reach the
            // block data.
            autocad.Blocks = BlockList<Block>.Read(hlp, h => new Block(h));
        }

        return autocad;
    }
}
