/*
 * Presents an area to client code by reading each value from the wrapped AreaProxy at the time of
 * the call. Related objects are built on demand: a new wrapper for the area it is subtracted from,
 * a copy of the breakdown, and a tag list that writes its whole content back to the proxy after
 * each change made through its own methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Apex.Integration.Server;

namespace Apex.Integration.Client
{
  /// <summary>
  /// Client view of an area, answering from the proxy the server sent.
  /// </summary>
  [Serializable]
  sealed class Area : IArea
  {
    readonly AreaProxy _proxy;

    public Area( AreaProxy proxy )
    {
      _proxy = proxy;
    }

    public string Code { get { return _proxy.Code; } }
    public string Name { get { return _proxy.Name; } }
    public string Description { get { return _proxy.Description; } }
    public int UniqueId { get { return _proxy.UniqueId; } }
    public double Multiplier { get { return _proxy.Multiplier; } }
    public int Sign { get { return _proxy.Sign; } }
    public double NetArea { get { return _proxy.NetArea; } }
    public double BaseArea { get { return _proxy.BaseArea; } }
    public double Perimeter { get { return _proxy.Perimeter; } }
    public double WallArea { get { return _proxy.WallArea; } }
    public double AverageWallHeight { get { return _proxy.AverageWallHeight; } }

    /// <summary>
    /// The area's tags; a change is written to the area in its sketch.
    /// </summary>
    public ITagCollection Tags
    {
      // Built afresh from the proxy on each access, so a collection fetched earlier keeps its old
      // copy of the tags.
      get { return new TagCollection( _proxy ); }
    }

    public void Delete()
    {
      _proxy.Delete();
    }

    public IAreaBreakdown Breakdown()
    {
      return new AreaBreakdown( _proxy.Breakdown );
    }

    public IArea SubtractedFrom
    {
      // A new wrapper on each read, or null when the proxy has none.
      get { return _proxy.SubtractedFrom == null ? null : new Area( _proxy.SubtractedFrom ); }
    }

    public IAreaCollection GetSubtractedAreas()
    {
      return new AreaCollection( _proxy.SubtractedAreas );
    }

    [Serializable]
    sealed class AreaBreakdown : List<IBreakdownShape>, IAreaBreakdown
    {
      public AreaBreakdown( IEnumerable<IBreakdownShape> shapes ) : base( shapes ) { }
    }

    [Serializable]
    sealed class TagCollection : List<ITag>, ITagCollection
    {
      readonly AreaProxy _area;

      public TagCollection( AreaProxy area ) : base( area.Tags )
      {
        _area = area;
      }

      void Write()
      {
        // Replaces the proxy's whole tag array with this list; every element must be a TagProxy or
        // the cast throws.
        _area.Tags = this.Cast<TagProxy>().ToArray();
      }

      public void Add( string name, string value )
      {
        // An existing name is overwritten in place and keeps its position; a new name is appended,
        // so this method never creates duplicate names.
        int index = IndexOf( name );
        if ( index >= 0 )
          this[ index ] = new TagProxy( name, value );
        else
          Add( new TagProxy( name, value ) );
        Write();
      }

      public bool Remove( string name )
      {
        int index = IndexOf( name );
        if ( index >= 0 )
        {
          RemoveAt( index );
          Write();
        }
        return index >= 0;
      }

      /// <summary>
      /// Hides List.Clear, so a call made through a List&lt;ITag&gt; reference skips the
      /// write-back.
      /// </summary>
      public new void Clear()
      {
        base.Clear();
        Write();
      }

      public bool Contains( string name )
      {
        return IndexOf( name ) >= 0;
      }

      public int IndexOf( string name )
      {
        return FindIndex( t => t.Name == name );
      }

      public string this[ string name ]
      {
        // Null when no tag has the name; the setter goes through Add and so writes back.
        get { return this.Where( t => t.Name == name ).Select( t => t.Value ).FirstOrDefault(); }
        set { Add( name, value ); }
      }
    }
  }
}
