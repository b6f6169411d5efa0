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

    public ITagCollection Tags
    {
      get { return new TagCollection( _proxy.Tags ); }
    }

    public void Delete()
    {
      _proxy.Delete();
    }

    public IAreaBreakdown Breakdown()
    {
      return new AreaBreakdown();
    }

    public IArea SubtractedFrom
    {
      get { return _proxy.SubtractedFrom == null ? null : new Area( _proxy.SubtractedFrom ); }
    }

    public IAreaCollection GetSubtractedAreas()
    {
      return new AreaCollection( _proxy.SubtractedAreas );
    }

    [Serializable]
    sealed class AreaBreakdown : List<IBreakdownShape>, IAreaBreakdown
    {
    }

    [Serializable]
    sealed class TagCollection : List<ITag>, ITagCollection
    {
      public TagCollection( IEnumerable<ITag> tags ) : base( tags ) { }

      public void Add( string name, string value )
      {
        Remove( name );
        Add( new TagProxy( name, value ) );
      }

      public bool Remove( string name )
      {
        int index = IndexOf( name );
        if ( index >= 0 )
          RemoveAt( index );
        return index >= 0;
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
        get { return this.Where( t => t.Name == name ).Select( t => t.Value ).FirstOrDefault(); }
        set { Add( name, value ); }
      }
    }
  }
}
