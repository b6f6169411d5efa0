using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Threading;
using Apex.Integration.Client;
using Apex.Integration.Server;

namespace Apex.Integration
{
  /// <summary>
  /// Starts the sketch application in a process of its own and connects an integrator's program
  /// to it over .NET Remoting on 127.0.0.1.
  /// </summary>
  public static class SketchApplication
  {
    /// <summary>
    /// Starts the program that the provider's ProcessInfo names, with the provider's
    /// configuration on its command line, and waits until it answers. The sink, if any, is told
    /// of the program's closing, and its answer decides whether the program closes.
    /// </summary>
    /// <exception cref="TimeoutException">The program ended, or did not answer in time; then it is ended.</exception>
    public static ISketchClient Start( IBootstrapProvider provider, ISketchClientSink sink = null )
    {
      Configuration configuration = provider.Configuration;
      ProcessStartInfo info = provider.ProcessInfo;
      // The client takes calls too: the program calls its lifetime sink back.
      if ( ChannelServices.GetChannel( "sketch-integration" ) == null )
        ChannelServices.RegisterChannel( SketchServer.Channel( 0, null ), false );
      Process process = Process.Start( new ProcessStartInfo( info.FileName, ( info.Arguments + " " + configuration.Argument ).Trim() ) { WorkingDirectory = info.WorkingDirectory, UseShellExecute = false } );
      SketchServer server = (SketchServer)Activator.GetObject( typeof( SketchServer ), configuration.Url );
      Stopwatch waited = Stopwatch.StartNew();
      while ( true )
      {
        try
        {
          return new Connection( process, server, sink );
        }
        catch ( Exception e ) when ( e is RemotingException || e is SocketException )
        {
          if ( process.HasExited || waited.Elapsed > configuration.StartTimeout )
          {
            if ( !process.HasExited )
            {
              process.Kill();
              process.WaitForExit();
            }
            throw new TimeoutException( "The sketch application did not answer on port " + configuration.Port + ".", e );
          }
          Thread.Sleep( 100 );
        }
      }
    }

    /// <summary>
    /// The program's client as the integrator holds it: it answers for the program while the
    /// program runs, and is the lifetime sink that the program calls.
    /// </summary>
    sealed class Connection : MarshalByRefObject, ISketchClient, ISketchClientSink
    {
      readonly Process _process;
      readonly ISketchClientSink _sink;
      readonly ISketchClient _client;
      bool _closing;
      bool _closed;

      public Connection( Process process, SketchServer server, ISketchClientSink sink )
      {
        _process = process;
        _sink = sink;
        _client = server.Connect( this );
      }

      public ISketch Sketch
      {
        get { return IsAppRunning ? _client.Sketch : null; }
      }

      /// <summary>
      /// Closes the program's window; once the sink lets it close, waits for the program to end.
      /// </summary>
      public void Exit()
      {
        _client.Exit();
        if ( _closing )
          _process.WaitForExit();
      }

      public ISketch New() { return _client.New(); }
      public ISketch NewAs( string path ) { return _client.NewAs( path ); }
      public ISketch Open( string path ) { return _client.Open( path ); }
      public ISketch OpenToPage( string path, int pageIndex ) { return _client.OpenToPage( path, pageIndex ); }
      public ISketch OpenFromBase64String( string base64Sketch, int pageIndex = 0 ) { return _client.OpenFromBase64String( base64Sketch, pageIndex ); }
      public string SaveAsBase64String() { return _client.SaveAsBase64String(); }
      public void ExportPageImages( string path, string options = "" ) { _client.ExportPageImages( path, options ); }
      public string ExportPageAsBase64( string options = "" ) { return _client.ExportPageAsBase64( options ); }
      public string AppPath { get { return _client.AppPath; } }

      public string AreaCodeTableUrl
      {
        get { return _client.AreaCodeTableUrl; }
        set { _client.AreaCodeTableUrl = value; }
      }

      public bool IsAppRunning
      {
        get { return !_closed && !_process.HasExited; }
      }

      public bool OnApplicationClosing()
      {
        _closing = _sink == null || _sink.OnApplicationClosing();
        return _closing;
      }

      public void OnApplicationClosed()
      {
        _closed = true;
        _sink?.OnApplicationClosed();
      }

      public void Clear()
      {
        _sink?.Clear();
      }

      public override object InitializeLifetimeService()
      {
        return null;
      }
    }
  }
}
