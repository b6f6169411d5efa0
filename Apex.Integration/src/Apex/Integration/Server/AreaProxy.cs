using System;
using Apex.Integration.Client;

namespace Apex.Integration.Server
{
  /// <summary>
  /// One area of a sketch in the program: its figures as they were when it was handed out, and
  /// the calls that read and act on the area in its sketch. A MarshalByRefObject, so remoting hands
  /// clients a reference and those calls run in the program.
  /// </summary>
  public sealed class AreaProxy : MarshalByRefObject
  {
    public string Code { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public int UniqueId { get; set; }
    public double Multiplier { get; set; }
    public int Sign { get; set; }
    public double NetArea { get; set; }
    public double BaseArea { get; set; }
    public double Perimeter { get; set; }
    public double WallArea { get; set; }
    public double AverageWallHeight { get; set; }
    public BreakdownShape[] Breakdown { get; set; } = new BreakdownShape[0];

    /// <summary>
    /// Removes the area from its sketch.
    /// </summary>
    internal Action Deleter;

    /// <summary>
    /// Reads and replaces the tags of the area in its sketch.
    /// </summary>
    internal Func<TagProxy[]> TagReader;

    internal Action<TagProxy[]> TagWriter;

    internal Func<AreaProxy> FindSubtractedFrom;

    internal Func<AreaProxy[]> FindSubtractedAreas;

    /// <summary>
    /// The tags of the area in its sketch; setting them replaces them there.
    /// </summary>
    public TagProxy[] Tags
    {
      get { return TagReader == null ? new TagProxy[0] : TagReader(); }
      set { Connected( TagWriter )( value ); }
    }

    /// <summary>
    /// The area this one is subtracted from, as the page holds it now; null for none.
    /// </summary>
    public AreaProxy SubtractedFrom
    {
      get { return FindSubtractedFrom == null ? null : FindSubtractedFrom(); }
    }

    /// <summary>
    /// The areas subtracted from this one, as the page holds them now.
    /// </summary>
    public AreaProxy[] SubtractedAreas
    {
      get { return FindSubtractedAreas == null ? new AreaProxy[0] : FindSubtractedAreas(); }
    }

    public void Delete()
    {
      Connected( Deleter )();
    }

    /// <summary>
    /// An action on the area in its sketch; a text symbol, which stands for an area, has none.
    /// </summary>
    static T Connected<T>( T action ) where T : class
    {
      if ( action == null )
        throw new NotSupportedException( "This area is a text symbol, not an area of the sketch." );
      return action;
    }
  }
}
