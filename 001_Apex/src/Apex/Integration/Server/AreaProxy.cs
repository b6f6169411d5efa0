using System;

namespace Apex.Integration.Server
{
  /// <summary>
  /// The server's copy of one area's figures, sent to clients by value.
  /// </summary>
  [Serializable]
  public sealed class AreaProxy
  {
    public string Code;
    public string Name;
    public string Description;
    public int UniqueId;
    public double Multiplier;
    public int Sign;
    public double NetArea;
    public double BaseArea;
    public double Perimeter;
    public double WallArea;
    public double AverageWallHeight;
    public TagProxy[] Tags = new TagProxy[0];
    public AreaProxy SubtractedFrom;
    public AreaProxy[] SubtractedAreas = new AreaProxy[0];

    /// <summary>
    /// Removes the area from its sketch; a copy sent away from the server has none.
    /// </summary>
    [NonSerialized]
    internal Action Deleter;

    public void Delete()
    {
      if ( Deleter == null )
        throw new NotSupportedException( "This copy of the area is not connected to its sketch." );
      Deleter();
    }
  }
}
