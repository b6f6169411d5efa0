using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Apex.Integration.Client
{
  /// <summary>
  /// Represents an area defined by a <see cref="Apex.Integration.Client.ISketch">sketch</see>.
  /// </summary>
  /// <remarks>
  /// <para>
  /// A defined area is returned by <see cref="Apex.Integration.Client.IPage.GetDefinedAreas"/>.
  /// </para>
  /// </remarks>
  public interface IArea
  {
    /// <summary>
    /// Gets the area code assigned to this area.
    /// </summary>
    string Code { get; }
    /// <summary>
    /// Gets the area name for the corresponding area code assigned in area code table.
    /// </summary>
    /// <exception cref="System.NotSupportedException">The get operation is not supported in XML Sketch Utility.</exception>
    string Name { get; }
    /// <summary>
    /// Gets the description of this area.
    /// </summary>
    string Description { get; }
    /// <summary>
    /// Gets a value that uniquely identifies this area. The uniqueness is only valid for the ancestral <see cref="Apex.Integration.Client.IPage" />.
    /// </summary>
    int UniqueId { get; }
    /// <summary>
    /// Gets the multiiplier assigned to this area. When positive, the actual size is extended. When negative, the actual size is reduced.
    /// </summary>
    double Multiplier { get; }
    /// <summary>
    /// Gets the sign of this area depending on <see cref="Apex.Integration.Client.IArea.Multiplier"/>. Positive values return 1, negative, -1, and zero, 0.
    /// </summary>
    int Sign { get; }
    /// <summary>
    /// Gets net area of this area.
    /// </summary>
    double NetArea { get; }
    /// <summary>
    /// Gets the base area of this area. To be used by generically typed containers software such as Fannie Mae's UCDP
    /// </summary>
    double BaseArea { get; }
    /// <summary>
    /// Gets the perimeter of this area.
    /// </summary>
    double Perimeter { get; }
    /// <summary>
    /// Gets all the tags or metadata defined in this area.
    /// </summary>
    ITagCollection Tags { get; }
    /// <summary>
    /// Deletes this area from the parent <see cref="Apex.Integration.Client.ISketch">sketch</see>.
    /// </summary>
    void Delete();
    /// <summary>
    /// Gets the total wall area of this area.
    /// </summary>
    double WallArea { get; }
    /// <summary>
    /// Gets the average wall height of this area.
    /// </summary>
    double AverageWallHeight { get; }
    /// <summary>
    /// Gets a collection of <see cref="Apex.Integration.Client.IBreakdownShape">breakdown shape</see>s.
    /// </summary>
    /// <returns>An <see cref="Apex.Integration.Client.IAreaBreakdown">IAreaBreakdown</see> containing <see cref="Apex.Integration.Client.IBreakdownShape">breakdown shape</see>s.</returns>
    IAreaBreakdown Breakdown();

    /// <summary>
    /// Gets an <see cref="Apex.Integration.Client.IArea">area</see> that this area is subtracted from.
    /// </summary>
    IArea SubtractedFrom { get; }

    /// <summary>
    /// Gets a collection of <see cref="Apex.Integration.Client.IArea">area</see>s that are subtracted from this one.
    /// </summary>
    /// <returns>An <see cref="Apex.Integration.Client.IAreaCollection">IAreaCollection</see> containing subtracted <see cref="Apex.Integration.Client.IArea">Area</see>s.</returns>
    IAreaCollection GetSubtractedAreas();
  }

  /// <summary>
  /// Represents a collection of <see cref="Apex.Integration.Client.IBreakdownShape">breakdown shape</see> objects.
  /// </summary>
  public interface IAreaBreakdown : ICollection
  {
    /// <summary>
    /// Gets the breakdown shape at the specified index.
    /// </summary>
    /// <param name="index">The index of the breakdown shape to return</param>
    /// <returns><see cref="Apex.Integration.Client.IBreakdownShape">IBreakdownShape</see></returns>
    IBreakdownShape this[int index] { get; }
  }

  /// <summary>
  /// Represents a collection of <see cref="Apex.Integration.Client.IArea">Area</see> objects.
  /// </summary>
  public interface IAreaCollection : ICollection
  {
    /// <summary>
    /// Gets an <see cref="Apex.Integration.Client.IArea">area</see> at the specified index.
    /// </summary>
    /// <param name="index">The index of the area to return</param>
    /// <returns><see cref="Apex.Integration.Client.IArea">IArea</see></returns>
    IArea this[int index] { get; }
  }

  /// <summary>
  /// Represents seperate shape in an breakdown area.
  /// </summary>
  /// <remarks>
  /// <para>
  /// An array of <see cref="Apex.Integration.Client.IBreakdownShape"/>
  /// objects is returned by the <see cref="Apex.Integration.Client.IArea.Breakdown"/> method.
  /// </para>
  /// <para>
  /// This object is a read-only.
  /// </para>
  /// </remarks>
  public interface IBreakdownShape
  {
    /// <summary>
    /// Gets the name given to this shape. This is the same name assigned to the corresponding
    /// shape in a breakdown area.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Gets the area of this shape.
    /// </summary>
    double Area { get; }

    /// <summary>
    /// Gets the length of this shape, if defined in a breakdown area.
    /// </summary>
    double Length { get; }

    /// <summary>
    /// Gets the height of this shape, if defined in a breakdown area.
    /// </summary>
    double Height { get; }

    /// <summary>
    /// Gets the central angle of this shape, if defined in a breakdown area.
    /// </summary>
    double CentralAngle { get; }
  }

  /// <summary>
  /// Represents a reference point used in measurement calibration.
  /// </summary>
  /// <remarks>
  /// <para><see cref="Apex.Integration.Client.IGeoReferencePoint"/> objects 
  /// are accessed through the <see cref="Apex.Integration.Client.IGeoReferencePointCollection"/> indexer.</para>
  /// </remarks>
  public interface IGeoReferencePoint
  {
    /// <summary>
    /// Gets the horizontal X location in inches of this reference point.
    /// </summary>
    double SketchX { get; }

    /// <summary>
    /// Gets the vertical Y location in inches of this reference point.
    /// </summary>
    double SketchY { get; }

    /// <summary>
    /// Gets or sets the real-world coorindate of this reference point.
    /// </summary>
    string GeoCoordinates
    {
      // Gets the real-world coordinate as a string. Its format follows the collection's
      // CoordinateSystem.
      get;
      // Sets the real-world coordinate that pairs this sketch point with a location for
      // calibration.
      set;
    }
  }

  /// <summary>
  /// Represents a collection of reference points placed in a <see cref="Apex.Integration.Client.ISketch"/>.
  /// </summary>
  /// <remarks>
  /// <para>This collection object is returned by <see cref="Apex.Integration.Client.IPage.GeoReferencePoints"/> property.</para>
  /// </remarks>
  public interface IGeoReferencePointCollection
  {
    /// <summary>
    /// Gets the <see cref="Apex.Integration.Client.IGeoReferencePoint"/> at the specified index.
    /// </summary>
    /// <param name="index">The index of the reference point to return</param>
    /// <returns><see cref="Apex.Integration.Client.IGeoReferencePoint">IGeoReferencePoint</see></returns>
    IGeoReferencePoint this[int index] { get; }

    /// <summary>
    /// Gets the number of reference points in the collection.
    /// </summary>
    int Count { get; }

    /// <summary>
    /// Gets or sets the coordinate system assigned to this collection.
    /// </summary>
    string CoordinateSystem
    {
      // Gets the coordinate system name as a string. It governs how each point's GeoCoordinates
      // value is read.
      get;
      // Sets the coordinate system name for the whole collection.
      set;
    }
  }

  /// <summary>
  /// Represents a page in <see cref="Apex.Integration.Client.ISketch"/>.
  /// </summary>
  public interface IPage
  {
    /// <summary>
    /// Gets an <see cref="Apex.Integration.Client.IArea"/> at the specified index.
    /// </summary>
    /// <param name="index">The index of the area to return</param>
    /// <returns><see cref="Apex.Integration.Client.IArea">IArea</see></returns>
    IArea this[int index] { get; }

    /// <summary>
    /// Gets the number of areas on this page.
    /// </summary>
    int Count { get; }

    /// <summary>
    /// Gets a collection of reference points defined on this page.
    /// </summary>
    IGeoReferencePointCollection GeoReferencePoints { get; }

    /// <summary>
    /// Retrieves a collection of areas in all potentially visible layers which may contain defined areas whose perimeters contain at
    /// least 1 segment with a length greater than 0.
    /// 
    /// Note: This new, and improved, method of retrieving areas from a sketch page will continue to return
    /// asterisk-wrapped text symbols as area codes as well as sketched areas.
    /// </summary>
    /// <param name="filter">Used to exclude certain areas when iterating through defined areas.</param>
    /// <returns>A collection of defined areas.</returns>
    [ComVisible( false )]
    IAreaCollection GetDefinedAreas( DefinedAreaFilter filter = DefinedAreaFilter.None );

    /// <summary>
    /// Creates an <see cref="System.Drawing.Image">Image</see> of this page.
    /// </summary>
    /// <returns>An image of the current page.</returns>
    [ComVisible( false )]
    Image ToImage();

    /// <summary>
    /// Saves an image of this page to the specified path.
    /// </summary>
    /// <remarks>
    /// This method has been deprecated because its conflicting with a new method ExportPageImages on ISketchClient client.
    /// To save PDF files and 
    /// also address the  memory leaks associated with this method it has been deprecated. 
    /// </remarks>
    /// <param name="format">The desired image format to save as. Use  [IPage.ToImage][me2] instead.</param>
    /// <param name="path">The path where the image is to be saved.</param>
    [ComVisible( false )]
    [Obsolete( "Use IPage.ToImage or ISketchClient.ExportPageImages instead." )]
    void Save(SketchImageFormat format, string path);
  }

  /// <summary>
  /// An open sketch document. Pages are reached through the indexer, from zero up to Count minus
  /// one.
  /// </summary>
  public interface ISketch
  {
    /// <summary>
    /// Returns the page at the given zero-based index. Count sets the valid range.
    /// </summary>
    IPage this[ int index ]
    {
      get;
    }

    int Count
    {
      get;
    }

    /// <summary>
    /// The index of the current page. A value set here should lie within zero and Count minus one.
    /// </summary>
    int PageIndex
    {
      get;
      set;
    }

    /// <summary>
    /// The name of the sketch. It is read-only here, so a different file name comes only through
    /// SaveAs.
    /// </summary>
    string Name
    {
      get;
    }

    /// <summary>
    /// Gets the subject property details, including its tags, for this sketch.
    /// </summary>
    ISubject Subject
    {
      get;
    }

    /// <summary>
    /// Closes this sketch. Any changes not yet saved are not written by this call. Callers that
    /// want them kept should call Save first, as the ISketchClient.Sketch example does. Fetch a
    /// fresh sketch reference from the client afterwards.
    /// </summary>
    void Close();

    /// <summary>
    /// Writes the sketch back to the file it belongs to.
    /// </summary>
    void Save();

    /// <summary>
    /// Save to a new sketch file.
    /// </summary>
    /// <param name="path">A fully qualified path to a non-existing file.</param>
    /// <remarks>
    /// If the given path is a path to an existing sketch file, this function will delete the existing
    /// file and create a new sketch file in the given path.
    /// </remarks>
    void SaveAs( string path );

    /// <summary>
    /// Scrolls and zooms the view to the item with the given key. The result reports whether the
    /// view moved to it.
    /// </summary>
    bool ZoomToItem( int keyCode );

    /// <summary>
    /// Returns the layers of this sketch. Changes to Hidden on the returned items should be handed
    /// back through SetLayers.
    /// </summary>
    ISketchLayerCollection GetLayers();

    /// <summary>
    /// Applies the given layer collection, usually one obtained from GetLayers, back to this
    /// sketch.
    /// </summary>
    void SetLayers( ISketchLayerCollection layers );
  }

  /// <summary>
  /// Represents a layer used in <see cref="Apex.Integration.Client.ISketch"/>.
  /// </summary>
  public interface ISketchLayer
  {
    /// <summary>
    /// Gets the name of the layer.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Gets or sets the visibility of the layer.
    /// </summary>
    bool Hidden
    {
      get;
      set;
    }
  }

  /// <summary>
  /// Represents a collection of <see cref="Apex.Integration.Client.ISketchLayer"/> objects.
  /// </summary>
  public interface ISketchLayerCollection : ICollection
  {
    /// <summary>
    /// Gets a <see cref="Apex.Integration.Client.ISketchLayer"/> at the specified index.
    /// </summary>
    /// <param name="index">The index of the layer to return</param>
    /// <returns><see cref="Apex.Integration.Client.ISketchLayer">ISketchLayer</see></returns>
    ISketchLayer this[int index] { get; }

    /// <summary>
    /// Return an enumerator that iterates through the ISketchLayerCollection
    /// </summary>
    /// <returns>An System.Collections.Generic.IEnumerator object that can be used to iterate through the collection.</returns>
    new IEnumerator<ISketchLayer> GetEnumerator();
  }

  /// <summary>
  /// Represents a subject property defined in sketch.
  /// </summary>
  public interface ISubject
  {
    /// <summary>
    /// Gets or sets the appraiser's name entered in Sketch Info dialog box.
    /// </summary>
    string Appraiser
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the appraiser's address entered in Sketch Info dialog box.
    /// </summary>
    string AppraiserAddress
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the borrower's name entered in Sketch Info dialog box.
    /// </summary>
    string Borrower
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the case number entered in Sketch Info dialog box.
    /// </summary>
    string CaseNumber
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the city's name entered in Sketch Info dialog box.
    /// </summary>
    string City
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the county's name entered in Sketch Info dialog box.
    /// </summary>
    string County
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the file number entered in Sketch Info dialog box.
    /// </summary>
    string FileNumber
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the lender or client's name entered in Sketch Info dialog box.
    /// </summary>
    string LenderClient
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the lender or client's address entered in Sketch Info dialog box.
    /// </summary>
    string LenderClientAddress
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the property address entered in Sketch Info dialog box.
    /// </summary>
    string PropertyAddress
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the state (2-letter code) entered in Sketch Info dialog box.
    /// </summary>
    string State
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the zip code entered in Sketch Info dialog box.
    /// </summary>
    string ZipCode
    {
      get;
      set;
    }

    /// <summary>
    /// Gets all the tags or metadata associated with a subject property.
    /// </summary>
    ITagCollection Tags
    {
      get;
    }
  }

  /// <summary>
  /// Represents a metadata associated with an item in sketch.
  /// </summary>
  public interface ITag
  {
    /// <summary>
    /// Gets the name of the tag.
    /// </summary>
    string Name
    {
      get;
    }
    /// <summary>
    /// Gets the value contained in the tag.
    /// </summary>
    string Value
    {
      get;
    }
  }

  /// <summary>
  /// Represents a collection of <see cref="Apex.Integration.Client.ITag" /> objects.
  /// </summary>
  /// <example>
  /// <para>The following example shows a method for printing all the tags in an <see cref="Apex.Integration.Client.ITagCollection"/> to console.</para>
  /// <code lang="cs">
  ///  static void PrintTagNames( ITagCollection tags )
  ///  {
  ///    foreach( ITag tag in tags )
  ///    {
  ///      Console.WriteLine( tag.Name );
  ///    }
  ///  }
  /// </code>
  /// </example>
  public interface ITagCollection : ICollection
  {
    /// <summary>
    /// Gets an item or a value of the specified item with the given name at the given index.
    /// </summary>
    /// <param name="index">The index of the item to get or the index of the value to retrieve or update.</param>
    /// <returns>The value of the specified item.</returns>
    ITag this[ int index ]
    {
      // Returns the tag at the given position. Valid positions run from zero to Count minus one,
      // and IndexOf gives the position for a name.
      get;
    }

    /// <summary>
    /// Puts or updates a tag with the given name and value.
    /// </summary>
    /// <param name="name">The name of the value to add or update.</param>
    /// <param name="value">The value of the item to add or update.</param>
    void Add( string name, string value );

    /// <summary>
    /// Removes the specified name or key and its associated value from the <see cref="Apex.Integration.Client.ITagCollection"/>.
    /// </summary>
    /// <param name="name">The name or key of the entry to remove.</param>
    bool Remove( string name );

   /// <summary>
    /// Determines whether the specified name or key is in the <see cref="Apex.Integration.Client.ITagCollection"/>.
    /// </summary>
    /// <param name="name">The name or key to locate in the <see cref="Apex.Integration.Client.ITagCollection"/>.</param>
    /// <returns>true if the <see cref="Apex.Integration.Client.ITagCollection"/> contains an element with
    /// the specified key; otherwise, false.</returns>
    bool Contains( string name );

    /// <summary>
    /// Determines the index of a specific name or key in the <see cref="Apex.Integration.Client.ITagCollection"/>
    /// </summary>
    /// <param name="name">The name or key to locate in the <see cref="Apex.Integration.Client.ITagCollection"/></param>
    /// <returns>The index of item if found in the list; otherwise -1.</returns>
    int IndexOf( string name );

   /// <summary>
    /// Removes all items from the <see cref="Apex.Integration.Client.ITagCollection"/>.
    /// </summary>
    void Clear();

    /// <summary>
    /// Gets a tag or a value with the given name at the given index.
    /// </summary>
    string this[ string name ]
    {
      // Gets the value stored under the given name.
      get;
      // Sets the value stored under the given name. As with Add, an existing name is updated, not
      // duplicated.
      set;
    }
  }

  /// <summary>
  /// Serializable so the value can cross a remoting or serialization boundary. Replaced by ToImage
  /// and ExportPageImages.
  /// </summary>
  [Serializable]
  [Obsolete( "This enumeration will be removed from a future release. Use other methods which do not depend on it." )]
  public enum SketchImageFormat
  {
    /// <summary>
    /// The member order fixes the numeric values that are serialized, so do not reorder these.
    /// </summary>
    Bmp,
    Jpeg,
    Gif,
    Tiff,
    Png
  }

  /// <summary>
  /// Represents the area of item which Sketch Pro will exclude while
  /// enumerating the page's collection of defined areas.
  /// </summary>
  [Serializable]
  public enum DefinedAreaFilter
  {
    /// <summary>
    /// Exclude nothing.
    /// </summary>
    None = 0,

    /// <summary>
    /// Exclude those areas that have been automatically subtracted from
    /// another area, as in the case of a void, which will immediately
    /// subtract itself from its parent, the larger area.
    /// </summary>
    ExcludeAutoSubtractedAreas
  }

  /// <summary>
  /// Represents the sketch application.
  /// </summary>
  public interface ISketchClient
  {
    /// <summary>
    /// Gets an <see cref="Apex.Integration.Client.ISketch">ISketch</see> object representing the active sketch.
    /// </summary>
    /// <remarks>
    /// <para>When the client application starts, a sketch is automatically created. The sketch may be closed by using the close button on the toolbar or the File menu and file a new one created.
    /// If the user exits the client application, the Sketch property will return null.</para>
    /// </remarks>
    /// <example>
    /// <para>The following example shows how to get a reference to the sketch after the user closed a sketch.</para>
    /// <para>Every time the user closed a sketch, the user is given an option to start sketching on a new one or save the current sketch.</para>
    /// <para>For these reasons, the reference should be retrieved and cached every time a new sketch is created because the reference changes.</para>
    /// <code lang="cs">
    /// static ISketch sketch;
    /// 
    /// static void CloseSketch( ISketchClient client, bool save )
    /// {
    ///   if( save )
    ///     sketch.Save();
    ///   
    ///   sketch.Close();
    ///    
    ///   // assumes that the client application is not terminated
    ///   // by calling client.Exit()
    ///   sketch = client.Sketch;
    /// }
    /// </code>
    /// </example>
    ISketch Sketch { get; }

    /// <summary>
    /// Exits the sketch application. 
    /// </summary>
    /// <remarks>
    /// If this method is called before the object model is destroyed, COMException may be thrown.
    /// </remarks>
    void Exit();

    /// <summary>
    /// Creates a new sketch.
    /// </summary>
    /// <returns>A new sketch.</returns>
    ISketch New();

    /// <summary>
    /// Creates a new sketch at the location specified.
    /// </summary>
    /// <param name="path">A fully qualified path to a non-existing file.</param>
    /// <returns>A sketch at the given path.</returns>
    /// <remarks>
    /// If the given path is a path to an existing sketch file, this function will delete the existing
    /// file and create a new .  If the file exists, it will be deleted and a new sketch will be created.
    /// </remarks>
    ISketch NewAs( string path );

    /// <summary>
    /// Opens a sketch file without bringing it to the user interface.
    /// All document elements are accessible; however, They are completely decoupled
    /// from the XML Sketch Utility. Modifications to sketches in this state AFFECT
    /// ONLY THE SKETCH FILE ON DISK, not the 
    /// UI that client applications have control over via the API.
    /// </summary>
    /// <param name="path">A fully qualified path to an existing sketch file.</param>
    /// <returns>A sketch at the given path.</returns>
    ISketch Open( string path );

    /// <summary>
    /// Opens a sketch file without bringing it to the user interface and sets a page index.
    /// All document elements are accessible; however, They are completely decoupled
    /// from the XML Sketch Utility. Modifications to sketches in this state AFFECT
    /// ONLY THE SKETCH FILE ON DISK, not the 
    /// UI that client applications have control over via the API.
    /// </summary>
    /// <param name="path">A fully qualified path to an existing sketch file.</param>
    /// <param name="pageIndex">Page Index to open the sketch to.</param>
    /// <returns>A sketch at the given path.</returns>
    ISketch OpenToPage( string path, int pageIndex );

    /// <summary>
    /// Opens a sketch file represented as base64 string without bringing it to the user interface and sets a page index.
    /// All document elements are accessible; however, They are completely decoupled
    /// from the XML Sketch Utility. Modifications to sketches in this state AFFECT
    /// ONLY THE SKETCH FILE ON DISK, not the 
    /// UI that client applications have control over via the API.
    /// </summary>
    /// <param name="base64Sketch">Sketch file represented as Base64 string.</param>
    /// <param name="pageIndex">Page Index to open the sketch to.</param>
    /// <returns>A sketch at the given path.</returns>
    ISketch OpenFromBase64String(string base64Sketch, int pageIndex = 0);

    /// <summary>
    /// Save a sketch file as a base64 string.
    /// </summary>
    /// <returns>The sketch contents represented as a base64 string.</returns>
    string SaveAsBase64String();

    /// <summary>
    /// This interface exports a sketch ( all pages in a sketch) to directory path. The options
    /// are expressed as a set of keywords, as some or all of the following, separated by commas:
    /// PDFA  (export as pdf/a instead of pdf)
    /// Draft (export draft watermarks)
    /// Transparent (export with transparent background)
    /// Color (export color, instead of grayscale)
    /// Quiet (suppress Exceed Sketch's save icon)
    /// Dpi75  (export image or pdf at various resolution;default is 150)
    /// Dpi150
    /// Dpi300
    /// Dpi600
    /// </summary> 
    void ExportPageImages(string path, string options = "");

    /// <summary>
    /// Gets or sets the URL for a remote XML area code file.
    /// </summary>
    string AreaCodeTableUrl { get; set; }
    
    /// <summary>
    /// Returns true if the sketch client interface is live.
    /// </summary>
    bool IsAppRunning { get;  }

    /// <summary>
    /// Gets the physical path where the file exists
    /// </summary>
    string AppPath { get; }

    /// <summary>
    /// Exports the page as a base64 string. The options are the same comma-separated keywords that
    /// ExportPageImages takes, and an empty string means the defaults.
    /// </summary>
    string ExportPageAsBase64(string options = "");
  }
}
