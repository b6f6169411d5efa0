/*
 * Lists the sketch-level notifications an ISink receives: closing and closed, load, modify and
 * save, page, symbol and area changes carrying event args, geo-reference placement, and a DoEvents
 * hook.
 */
using System.Runtime.InteropServices;
using Apex.Integration.Client;

namespace Apex.Integration.Server
{
  [ComVisible( false )]
  public interface ISketchSink : ISink
  {
    void OnClosed();

    /// <summary>
    /// Unlike the other notifications here, OnClosing hands a bool back to its caller.
    /// </summary>
    bool OnClosing();

    void OnLoaded();

    void OnModified();

    void OnSaved();

    void OnViewPageChanged( SketchItemEventArgs e );

    void OnSketchPageAdded( SketchItemEventArgs e );

    void OnSketchPageRemoved( SketchItemEventArgs e );

    void OnSketchPageChanged( SketchItemEventArgs e );

    void OnSymbolAdded( SymbolEventArgs e );

    void OnSymbolRemoved( SymbolEventArgs e );

    void OnAreaAdded( SketchItemEventArgs e );

    void OnAreaRemoved( SketchItemEventArgs e );

    void OnAreaChanged( SketchItemEventArgs e );

    void OnGeoReferencePointsPlaced();

    void DoEvents();
  }
}
