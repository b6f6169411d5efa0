/*
 * Converts a sketch page between a versioned binary stream and JSON. The converter reads each JSON
 * entity's CadID and uses it to choose the concrete entity class before Json.NET fills that class
 * in. SketchPage2's binary constructor reads areas, labels, a graphics header, page settings,
 * entities, blocks, id and user-defined values in a fixed order, then repairs the links from areas
 * to polylines. IPageSerializable.Write emits the same sequence under the same version gates.
 * View, background image and georeference data travel as named user-defined values rather than
 * fixed fields, and BackgroundImageSettings converts between those values and its own properties.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using SylaTo.Axf;


#pragma warning disable
[System.Runtime.InteropServices.ComVisible(false)]
public sealed class
AxfEntityConverter
:
CustomCreationConverter<AxfEntity>
{
    /// <summary>
    /// ReadJson sets this field and Create reads it, because the base ReadJson calls Create in
    /// between. It holds the CadID of the object being read, so Create only gives a meaningful
    /// answer after ReadJson has stored it.
    /// </summary>
    private AxfCadID
    cadId;

    public
    override
    object
    ReadJson(JsonReader jsonReader, System.Type type, object existingValue, JsonSerializer jsonSerializer)
    {
        // The whole object is buffered into a token so that CadID can be inspected before the base
        // converter consumes the data. The base is then handed a fresh reader over the same token.
        var token
        =
        JToken.ReadFrom(jsonReader);

        var cadIdToken = token[ "CadID"];

        // An object with no CadID property is treated as a vertex, so Create builds an AxfVertex
        // at the origin.
        cadId
        =
        cadIdToken == null
        ?
        AxfCadID.Vertex
        :
        cadIdToken.
        ToObject
        <
        AxfCadID
        >();
        
        return
        base
        .
        ReadJson
        (
        token
        .
        CreateReader
        (), 
        type, 
        existingValue, 
        jsonSerializer
        );
    }


    public
    override
    AxfEntity
    Create(
    System.Type type)
    {
        // Each listed CadID maps to one concrete class, and the base converter then populates the
        // returned instance from the JSON. Any CadID value not listed throws
        // NotImplementedException, which aborts deserialization.
        switch(cadId)
        {
            case AxfCadID.Arc:
            return new AxfArc();
            case AxfCadID.Circle:
            return new AxfCircle();
            case AxfCadID.Ellipse:
            return new AxfEllipse();
            case AxfCadID.Insert:
            return new AxfInsert();
            case AxfCadID.Line:
            return new LineSnapshot();
            case AxfCadID.Point:
            return new AxfPoint();
            case AxfCadID.Polyline:
            return new AxfPolyline();
            case AxfCadID.Text:
            return new AxfText();
            case AxfCadID.Vertex:
            // These zero coordinates are only starting values, and the base converter then
            // populates the vertex from the JSON.
            return new AxfVertex(0.0, 0.0, 0.0);

            default:
            throw new NotImplementedException();
        }
    }
}


[Serializable]
[System.Runtime.InteropServices.ComVisible(false)]
public sealed class
SketchPage2
:
SketchContent,
IPageSerializable
{
    /// <summary>
    /// Only the parameterless constructor uses this. A page read from a binary stream older than
    /// version 2 keeps Scale at zero, because the binary constructor never assigns it.
    /// </summary>
    public const double DefaultScale = 120;

    /// <summary>
    /// In binary, the integer filters exist only from version 14 (text, dimensions and icons), with
    /// FilterFreeForm from 15 and FilterFills from 25. Older streams leave them at zero.
    /// </summary>
    [JsonProperty("FilterDimensions")]
    public int
    FilterDimensions;

    [JsonProperty("FilterText")]
    public int
    FilterText;

    [JsonProperty("FilterIcons")]
    public int
    FilterIcons;

    [JsonProperty("FilterFreeForm")]
    public int
    FilterFreeForm;

    [JsonProperty("FilterFills")]
    public int
    FilterFills;

    /// <summary>
    /// This value exists only in JSON; neither the binary reader nor the binary writer touches it.
    /// </summary>
    [JsonProperty("FilterGeoRefPoints")]
    public bool
    FilterGeoRefPoints;

    /// <summary>
    /// Neither the JSON path nor the binary path shown here persists this value.
    /// </summary>
    [JsonIgnore]
    public bool
    IsFlagged;

    /// <summary>
    /// PrintHeight, PrintWidth and Scale are marked Required.Always, so Json.NET rejects page JSON
    /// that lacks any of them.
    /// </summary>
    [JsonProperty("PrintHeight", Required = Required.Always)]
    public double
    PrintHeight;

    [JsonProperty("PrintWidth", Required = Required.Always)]
    public double
    PrintWidth;

    [JsonProperty("Scale", Required = Required.Always)]
    public double
    Scale;

    /// <summary>
    /// NaN means no zoom is known. The binary reader replaces it only when a VIEWZOOM value exists,
    /// and Write stores that value only when this is a number.
    /// </summary>
    [JsonIgnore]
    public float
    ViewZoom
    =
    float.NaN;

    /// <summary>
    /// A NaN X coordinate marks the centre as unset, and Write tests only X before emitting
    /// VIEWCENTER.
    /// </summary>
    [JsonIgnore]
    public SketchPoint
    ViewCenter
    =

    new SketchPoint
    (
    double.NaN, 
    double.NaN
    );

    /// <summary>
    /// This is excluded from JSON. In binary it follows Id and is present only from version 33.
    /// </summary>
    [JsonIgnore]
    public int
    Flags;

    /// <summary>
    /// DisallowNull makes Json.NET reject a JSON null for these collections. Both constructors
    /// create all four collections.
    /// </summary>
    [JsonProperty(Required = Required.DisallowNull)]
    public readonly ItemList<Area>
    Areas;

    /// <summary>
    /// This field is stored under the JSON name Labels, while ShouldSerializeText still follows the
    /// field name Text.
    /// </summary>
    [JsonProperty("Labels", Required = Required.DisallowNull)]
    public readonly ItemList<SketchLabel>
    Text;

    [JsonProperty(Required = Required.DisallowNull)]
    public readonly BlockList<Block>
    Blocks;

    [JsonProperty(Required = Required.DisallowNull)]
    public readonly BlockList
    <
        AxfEntity
    >
    Entities;

    [JsonProperty("BackgroundImage", Required = Required.DisallowNull)]
    public BackgroundImageSettings
    BackgroundImage;

    /// <summary>
    /// Read from the stream between the labels and the page settings and passed back unchanged to
    /// WriteHeader by Write. Pages built in code leave it at zero.
    /// </summary>
    private readonly int
    graphicsHeader;

    /// <summary>
    /// Backing field for Georef, created on first read of the property. Write uses this field
    /// directly and skips it when it is null.
    /// </summary>
    private Georeference
    m_georef;

    /// <summary>
    /// Json.NET finds the ShouldSerialize methods by naming convention, so an empty collection is
    /// left out of the JSON instead of being written as an empty array.
    /// </summary>
    public
    bool
    ShouldSerializeAreas()
    {
        return Areas.Count != 0;
    }

    public
    bool
    ShouldSerializeText()
    {
        return Text.Count != 0;
    }

    public
    bool
    ShouldSerializeBlocks()
    {
        return Blocks.Count != 0;
    }

    public
    bool
    ShouldSerializeEntities()
    {
        return Entities.Count != 0;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SketchPage2"/> class.
    /// </summary>
    public
    SketchPage2()
    {
        // Pages built in code start at the default scale with empty collections, while print sizes
        // and filters stay at zero.
        Scale
        =
        DefaultScale;

        Areas
        =
        new ItemList
        <
            Area
        >();

        Text
        =
        new ItemList
        <
            SketchLabel>();

        Entities
        =

        new BlockList
        <
            AxfEntity
        >();

        Blocks
        =
        new BlockList
        <
            Block
        >();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SketchPage2"/> class.
    /// </summary>
    internal
    SketchPage2
    (
    BinaryDataReader
    reader, 
    byte version)
    {
        // The version byte passed in is used only by the Area reader; every gate below uses the
        // version that the reader itself reports.
        Areas
        =
        ItemList
        <
            Area
        >
        .
        Read
        (
        reader, 
        (r, fileVersion) =>
            new Area
            (r, fileVersion), 
        version
        );

        Text
        =
        ItemList
        <SketchLabel>
        .
        Read
        (
        reader, 
        (r, index) =>
            new SketchLabel
            (r, index)
        );

        // This header is read through the Block list's header reader and kept so that Write can
        // reproduce it.
        graphicsHeader
        =

        ItemList
        <
            Block
        >
        .
        ReadHeader
        (
        reader);

        // Each nested gate reads fields present only from that version onward. Write tests the
        // same thresholds in the same order, so the two methods must change together.
        var ver = reader.
        GetVersion
        ();

        if(ver >= 2)
        {
            Scale
            =
            reader
            .
            ReadDouble();

            PrintWidth
            =
            reader
            .
            ReadDouble();

            PrintHeight
            =
            reader
            .
            ReadDouble();

            if(ver >= 14)
            {
                FilterText
                =
                reader
                .
                ReadInt32();

                FilterDimensions
                =

                reader
                .
                ReadInt32();

                FilterIcons
                =

                reader
                .
                ReadInt32();

                if(ver >= 15)
                {
                    FilterFreeForm
                    =

                    reader
                    .
                    ReadInt32();

                    if(ver >= 25)
                    {
                        FilterFills
                        =

                        reader
                        .
                        ReadInt32();
                    }
                }
            }
        }

        // When the stream's creator is one of the names in IsSpecialFileFormat, every label gets a
        // fixed font name and a size proportional to Scale. For example, Scale 120 gives sizeScale
        // of about 0.139 and a text size of about 1.39, and Scale 240 doubles both.
        if(IsSpecialFileFormat(reader))
        {
            //
            // Scale labels according to the scale
            //

            var sizeScale
            =
            Scale
            *
            0.0011574074160307646;

            var font
            =

            10.0
            *
            sizeScale;

            const
            string
            name
            =

            "Tahoma";

            foreach

            (
            SketchLabel
            label
            in
            Text
            )
            {
                var property
                =
                label
                .
                Property;

                // A label without a property object keeps its font name but still receives the
                // computed size.
                if(property != null)
                {
                    property
                    .
                    FontName
                    =
                    name;
                }

                label
                .
                TextSize
                =
                font;
            }
        }

        // Entities must be read after the page settings so the stream position lines up, and each
        // entity's layer is checked as it is read.
        Entities
        =
        BlockList
        <
            AxfEntity
        >
        .
        Read
        (
        reader, 
        r =>
        {
            var entity

            =

            AxfEntity
            .
            Read
            (
            r
            );

            // A layer name rejected by LayerProperties.IsValidName is replaced by "0".
            if

            (
            !
                SylaTo.LayerProperties.IsValidName(entity.Layer)
            )
            {
                entity.Layer
                =
                "0";
            }
            return entity;
        }
        );

        Blocks
        =
        BlockList
        <
            Block
        >
        .
        Read
        (
        reader, 
        r =>
        new Block(r)
        );

        // The inherited Id appears in the stream only from version 32, and Flags follows it from
        // version 33.
        if(ver >= 32)
        {
            Id
            =
            reader
            .
            ReadInt32();

            if(ver >= 33)
            {
                Flags = reader.ReadInt32();
            }
        }

        //
        // Get things from userdefs
        //

        if(ver >= 37)
        {
            // User-defined values must be loaded before any ValueOfUserDef lookup. Streams older
            // than version 37 keep the NaN view settings and a null BackgroundImage.
            ReadUserDefs
            (
            reader, 
            true
            );

            var value
            =
            ValueOfUserDef
            (
            "VIEWZOOM", 
            true
            );

            if(value != null)
            {
                // This is an unboxing cast, so it succeeds only when the stored value is a boxed
                // float; any other type throws InvalidCastException.
                ViewZoom
                =
                (float)value;
            }

            value
            =
            ValueOfUserDef
            (
            "VIEWCENTER", 
            true
            );

            if(value != null)
            {
                // The centre is parsed from the stored value's text, which Write produces with a
                // space between the coordinates.
                ViewCenter
                =
                SketchPoint.Parse
                (
                value
                .
                ToString()
                );
            }

            // Load returns null when neither image bytes nor an image reference is stored.
            BackgroundImage
            =
            BackgroundImageSettings
            .
            Load
            (
            this);
        }

        {
            //
            // Ensure boundary polylines and areas are correctly mapped.
            //
            // Make sure that all areas point to existing polylines.
            // Finally make sure multiple areas do not point to the same polyline.
            //

            var indexDelta
            =
            0;

            // This loop decides one index shift that applies to all areas. Scanning in order, the
            // first area with index 0 leaves the shift at zero. The first area whose index equals
            // the entity count, or points at a non-polyline just after a polyline, sets the shift
            // to -1. Areas matching neither case are passed over. For example, with three
            // entities, index 3 sets -1 and later maps to entity 2.
            foreach(var area in Areas)
            {
                var boundary
                =
                area.boundaryPolylineIndex;

                // An index equal to Entities.Count passes this check because it becomes valid only
                // after the -1 shift.
                if(boundary < 0
                || boundary > Entities.Count)
                {
                    throw new InvalidFormatException($"Area[id={area.Id}] has an out-of-range polyline boundary index={boundary} (there are {Entities.Count} entities on the page).");
                }

                // Index 0 cannot be shifted down without going negative, so it fixes the shift at
                // zero.
                if(boundary == 0)
                {
                    break;
                }

                if(boundary == Entities.Count)
                {
                    indexDelta
                    =
                    -1;

                    break;
                }

                {
                    var boundaryEntity
                    =
                    Entities[boundary];

                    // The index names a non-polyline whose predecessor is a polyline, and shifting
                    // down by one lands on that polyline.
                    if(boundaryEntity.CadID
                    !=
                    AxfCadID.Polyline
                    &&
                    Entities[boundary - 1].CadID
                    ==
                    AxfCadID.Polyline)
                    {
                        // spanning

                        indexDelta
                        =
                        -1;

                        break;
                    }
                }
            }

            {
                // This dictionary maps each shifted index to the first area that claimed it. The
                // counter i advances only when an area is kept, because RemoveAt moves the next
                // area into slot i.
                var reservedIndices = new System.Collections.Generic.Dictionary<int, Area>();
                var i = 0;
                while(i < Areas.Count)
                {
                    var area = Areas[i];
                    var newIndex = area.boundaryPolylineIndex + indexDelta;
                    // After shifting, every index must name an existing entity, so a zero shift
                    // with an index equal to the count fails here.
                    if(newIndex < 0 || newIndex >= Entities.Count)
                    {
                        throw new InvalidFormatException($"Area[id={area.Id}] has an out-of-range polyline boundary index={newIndex} (Used index adjustment={indexDelta}. There are {Entities.Count} entities on the page).");
                    }

                    // The message reports the unshifted index, while the check uses the shifted
                    // one.
                    if(Entities[newIndex] is AxfPolyline == false)
                    {
                        throw new InvalidFormatException("Area[id=" + area.Id + "] does not reference a polyline entity[" + area.boundaryPolylineIndex + "]");
                    }

                    // A later area that points at an already claimed polyline is dropped rather
                    // than rejected, so the first area in list order wins.
                    if(reservedIndices.ContainsKey(newIndex))
                    {
                        // Ignore additional areas.
                        Areas.RemoveAt(i);
                        continue;
                    }

                    // The stored index is rewritten to the shifted value, so a page that is
                    // written back out carries the corrected indices.
                    area.boundaryPolylineIndex = newIndex;
                    reservedIndices.Add(newIndex, area);
                    ++i;
                }
            }
        }
    }


    internal
    static
    SketchPage2
    Read
    (
    BinaryDataReader
    reader, 
    byte version)
    {
        return
        new SketchPage2
        (
        reader, 
        version
        );
    }


    /// <summary>
    /// Writes the parts in the same order the binary constructor reads them, using the version
    /// reported by the writer for every gate.
    /// </summary>
    void 
    IPageSerializable.Write(
    BinaryDataWriter
    writer)
    {
        Areas
        .
        Write
        (
        writer);

        Text
        .
        Write
        (
        writer);

        ItemList
        <
            Block
        >
        .
        WriteHeader
        (
        writer, 
        graphicsHeader);

        var version = writer.
        GetVersion
        ();

        if(version >= 2)
        {
            writer
            .
            Write(Scale);

            writer
            .
            Write(PrintWidth);

            writer
            .
            Write(PrintHeight);

            if(version >= 14)
            {
                writer
                .
                Write(FilterText);

                writer
                .
                Write(FilterDimensions);

                writer
                .
                Write(FilterIcons);

                if(version >= 15)
                {
                    writer
                    .
                    Write(FilterFreeForm);

                    if(version >= 25)
                    {
                        writer
                        .
                        Write(FilterFills);
                    }
                }
            }
        }

        Entities
        .
        Write
        (
        writer);

        Blocks
        .
        Write
        (
        writer);

        if(version >= 32)
        {
            writer
            .
            Write(Id);

            if(version >= 33)
            {
                writer
                .
                Write(Flags);
            }
        }

        if(version >= 37)
        {
            // The user-defined section is bracketed by position marks. The difference between the
            // mark taken before any writing and the one taken after WriteUserDefs goes to
            // SetMarchLength.
            var start
            =
            GetMarchPosition();

            if(float.IsNaN(ViewZoom)
            ==
            false)
            {
                // View and background values are first added as user-defined entries, and
                // WriteUserDefs then writes them together. A NaN zoom or centre is simply not
                // added.
                AddUserDef
                (
                new UserDef
                (
                "VIEWZOOM", 
                ViewZoom
                )
                );
            }

            if(double.IsNaN(ViewCenter.X)
            ==
            false)
            {
                AddUserDef
                (
                new UserDef
                (
                "VIEWCENTER", 
                ViewCenter.Format
                (' ')
                )
                );
            }

            // A null background or georeference adds nothing. Reading m_georef directly means that
            // writing never creates a georeference through the getter.
            BackgroundImage
            ?
            .
            WriteTo
            (
            this);

            m_georef
            ?
            .
            WriteTo
            (
            this);

            WriteUserDefs
            (
            writer, 
            true
            );

            SetMarchLength
            (
            GetMarchPosition()
            -

            start);
        }
    }


    /// <summary>
    /// Created on first read with Georeference.Create(this) and cached in m_georef, and Json.NET
    /// rejects a JSON null for it.
    /// </summary>
    [Newtonsoft.Json.JsonProperty(Required = Required.DisallowNull)]
    public
    Georeference
    Georef
    {
        get
        {
            if(m_georef == null)
            {
                m_georef
                =
                Georeference
                .
                Create
                (
                this);
            }

            return
            m_georef;
        }
        set
        {
            // Reading the getter first means that, when no georeference exists yet,
            // Georeference.Create(this) is called before the assigned value replaces its result.
            _ = Georef
            ;
            m_georef
            =
            value;
        }
    }


    private
    static
    bool
    IsSpecialFileFormat(
    BinaryDataReader
    reader)
    {
        // The creator string recorded in the stream is upper-cased and compared against a fixed
        // list, and a match turns on label rescaling in the constructor.
        var creator
        =
        reader
        .
        GetCreator();

        switch
        (
        creator
        .
        ToUpperInvariant()
        )
        {
            case "PKTAPEX":
            case "PLUSDRAW":
            case "MSKETCHP":
            case "MSKETCH2":
            case "MSKETCHT":
            case "MSKTCHP2":
            case "MSKTCHT2":
            case "SKETCH-IT":
            case "MBLSKETCH":
            return true;
            
            default:
            return false;
        }
    }
}

/// <summary>
/// Holds one background image as either raw bytes or a reference string, together with its
/// placement. Load and WriteTo convert it to and from a page's user-defined values.
/// </summary>
[Serializable]
[System.Runtime.InteropServices.ComVisible(false)]
public sealed class
BackgroundImageSettings
{
    /// <summary>
    /// Image
    /// </summary>
    [JsonIgnore]
    public object
    imageData;


    /// <summary>
    /// Image and ImageRef are typed views of the single imageData field. Setting either one
    /// replaces the other, and each getter returns null while the field holds the other type.
    /// </summary>
    [JsonProperty(Required = Required.DisallowNull)]
    public byte[]
    Image
    {
        get
        {
            return
            imageData as byte[];
        }
        set
        {
            imageData
            =
            value;
        }
    }


    [JsonProperty(Required = Required.DisallowNull)]
    public string
    ImageRef
    {
        get
        {
            return
            imageData as string;
        }
        set
        {
            imageData
            =
            value;
        }
    }


    /// <summary>
    /// Json.NET requires Position in the JSON and writes it even when it equals its default.
    /// </summary>
    [JsonProperty("Position", Required = Required.Always, DefaultValueHandling = DefaultValueHandling.Include)]
    public SketchPoint
    Position;

    /// <summary>
    /// The scale starts at 1, which Write treats as unscaled and does not store.
    /// </summary>
    [JsonProperty("Scale")]
    [System.ComponentModel.DefaultValue(1.0F)]
    public float
    ImageScale
    =
    1.0F;

    [JsonProperty("Rotation")]
    public double
    Rotation;


    /// <summary>
    /// MemberwiseClone copies fields shallowly, so the clone shares the byte array or string held
    /// in imageData.
    /// </summary>
    public
    BackgroundImageSettings
    Clone()
    {
        return
        (
        BackgroundImageSettings
        )
        MemberwiseClone
        ();
    }


    internal
    static
    BackgroundImageSettings
    Load
    (
    SketchContent
    item)
    {
        // Every setting is optional. When both BACKGROUND_IMAGE and BACKGROUND_IMAGE_REF exist,
        // the reference is assigned last and replaces the bytes, because both properties share
        // imageData.
        var background

        =
        new BackgroundImageSettings();

        var value
        =
        item.ValueOfUserDef("BACKGROUND_IMAGE", true);

        if(value != null)
        {
            // The cast requires the stored value to be a byte array; any other type throws
            // InvalidCastException.
            background.Image
            =
            (byte[])value;
        }

        value
        =
        item.ValueOfUserDef("BACKGROUND_IMAGE_REF", true);

        if(value != null)
        {
            background.ImageRef
            =
            (string)value;
        }

        value
        =
        item.ValueOfUserDef("BACKGROUND_IMAGE_POSITION", true);

        if(value != null)
        {
            background.Position
            =
            SketchPoint.Parse
            (
            value.ToString()
            );
        }

        value
        =
        item.ValueOfUserDef("BACKGROUND_IMAGE_SCALE", true);

        if(value != null)
        {
            // Scale and rotation are parsed with the invariant culture, matching the invariant G9
            // and G17 formatting in WriteTo.
            background.ImageScale
            =
            float.Parse
            (
            value.ToString(), 
            global::System
            .
            Globalization
            .
            CultureInfo
            .
            InvariantCulture
            .
            NumberFormat
            )
            ;
        }

        value
        =
        item.ValueOfUserDef("BACKGROUND_IMAGE_ROTATION", true);

        if(value != null)
        {
            background.Rotation
            =
            double.Parse
            (value.ToString(), 
            System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
        }

        // Without image data, any placement values read above are discarded and the page gets no
        // background.
        if(background.Image == null
        &&
        background.ImageRef == null)
        {
            return
            null;
        }

        return background;
    }


    internal void
    WriteTo(SketchPage2 page)
    {
        if(Image != null
        &&
        ImageRef != null)
        {
            throw new InvalidFormatException
            (
            "Only one of Image or ImageRef should be non-null."
            );
        }

        // Position, rotation and scale are stored only after an image or a reference has been
        // added; with neither, the method returns before writing any of them.
        if(Image != null)
        {
            page.AddUserDef
            (
            new UserDef
            (
            "BACKGROUND_IMAGE", 
            Image
            )
            );
        }
        else if(ImageRef != null)
        {
            page.AddUserDef
            (
            new UserDef
            (
            "BACKGROUND_IMAGE_REF", 
            ImageRef
            )
            );
        }
        else
        {
            return
            ;
        }

        // Position is stored with a comma between its coordinates and is skipped when
        // Position.IsEmpty() reports true.
        if(!Position.IsEmpty())
        {
            page.AddUserDef
            (
            new UserDef
            (
            "BACKGROUND_IMAGE_POSITION",
            Position.Format(',')
            )
            );
        }

        // Rotation 0 and scale 1 are omitted, and Load's defaults restore them. G17 and G9 give
        // enough digits for a double and a float to parse back to the same value.
        if(Rotation != 0)
        {
            page.AddUserDef
            (
            new UserDef
            (
            "BACKGROUND_IMAGE_ROTATION", 
            Rotation.ToString
            (
            "G17", 
            System.Globalization.CultureInfo.InvariantCulture)
            )
            );
        }

        if(ImageScale != 1.0F)
        {
            page.AddUserDef
            (
            new UserDef
            (
            "BACKGROUND_IMAGE_SCALE", 
            ImageScale.ToString
            (
            "G9", 
            System.Globalization.CultureInfo.InvariantCulture)
            )
            );
        }
    }
}
