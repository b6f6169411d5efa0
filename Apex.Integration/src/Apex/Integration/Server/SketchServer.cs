using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization.Formatters;
using Apex.Integration.Client;
using Windows.Interop;

namespace Apex.Integration.Server
{
  /// <summary>
  /// The program's end of the integration, published over .NET Remoting on 127.0.0.1: it hands a
  /// client that connects the program's ISketchClient and keeps the client's lifetime sink. The
  /// calls that arrive on the channel run on the thread of the program's window.
  /// </summary>
  internal sealed class SketchServer : MarshalByRefObject
  {
    internal const string ObjectUri = "SketchServer";

    readonly ISketchClient _client;

    ISketchClientSink _sink;

    SketchServer( ISketchClient client )
    {
      _client = client;
    }

    /// <summary>
    /// Publishes the program's client on the configuration's port; the window runs the calls.
    /// </summary>
    public static SketchServer Publish( Configuration configuration, ISketchClient client, ISynchronizeInvoke window )
    {
      // What the program hands out stays reachable as long as the program runs.
      LifetimeServices.LeaseTime = TimeSpan.Zero;
      ChannelServices.RegisterChannel( Channel( configuration.Port, new WindowThreadSinkProvider( window ) ), false );
      SketchServer server = new SketchServer( client );
      RemotingServices.Marshal( server, ObjectUri );
      return server;
    }

    /// <summary>
    /// A TCP channel on 127.0.0.1 that sends calls and takes them, objects passed by reference
    /// included, through the given sinks.
    /// </summary>
    internal static TcpChannel Channel( int port, IServerChannelSinkProvider sinks )
    {
      BinaryServerFormatterSinkProvider formatter = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full, Next = sinks };
      Hashtable properties = new Hashtable { { "name", "sketch-integration" }, { "port", port }, { "bindTo", "127.0.0.1" } };
      return new TcpChannel( properties, new BinaryClientFormatterSinkProvider(), formatter );
    }

    /// <summary>
    /// Takes the client's lifetime sink and hands it the program's client.
    /// </summary>
    public ISketchClient Connect( ISketchClientSink sink )
    {
      _sink = sink;
      return _client;
    }

    /// <summary>
    /// Asks the client's sink whether the window may close; without a sink, or when the client
    /// has gone, it may.
    /// </summary>
    public bool OnClosing()
    {
      return Tell( () => _sink.OnApplicationClosing() );
    }

    public void OnClosed()
    {
      Tell( () =>
      {
        _sink.OnApplicationClosed();
        return true;
      } );
    }

    bool Tell( Func<bool> call )
    {
      try
      {
        return _sink == null || call();
      }
      catch ( Exception e ) when ( e is RemotingException || e is SocketException )
      {
        return true;
      }
    }

    public override object InitializeLifetimeService()
    {
      return null;
    }

    sealed class WindowThreadSinkProvider : IServerChannelSinkProvider
    {
      readonly ISynchronizeInvoke _window;

      public WindowThreadSinkProvider( ISynchronizeInvoke window )
      {
        _window = window;
      }

      public IServerChannelSinkProvider Next { get; set; }

      public IServerChannelSink CreateSink( IChannelReceiver channel )
      {
        return new WindowThreadSink( _window, Next.CreateSink( channel ) );
      }

      public void GetChannelData( IChannelDataStore channelData )
      {
      }
    }

    /// <summary>
    /// Hands each call to the next sink as a job that the window runs on its thread.
    /// </summary>
    sealed class WindowThreadSink : IServerChannelSink
    {
      readonly ISynchronizeInvoke _window;

      public WindowThreadSink( ISynchronizeInvoke window, IServerChannelSink next )
      {
        _window = window;
        NextChannelSink = next;
      }

      public IServerChannelSink NextChannelSink { get; private set; }

      public IDictionary Properties
      {
        get { return null; }
      }

      public ServerProcessing ProcessMessage( IServerChannelSinkStack sinkStack, IMessage requestMsg, ITransportHeaders requestHeaders, Stream requestStream, out IMessage responseMsg, out ITransportHeaders responseHeaders, out Stream responseStream )
      {
        Call call = new Call { Next = NextChannelSink, Stack = sinkStack, Request = requestMsg, RequestHeaders = requestHeaders, RequestStream = requestStream };
        _window.Invoke( new Action( call.Invoke ), null );
        responseMsg = call.Response;
        responseHeaders = call.ResponseHeaders;
        responseStream = call.ResponseStream;
        return call.Result;
      }

      public void AsyncProcessResponse( IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers, Stream stream )
      {
        sinkStack.AsyncProcessResponse( msg, headers, stream );
      }

      public Stream GetResponseStream( IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers )
      {
        return null;
      }
    }

    /// <summary>
    /// One call, run later on the window's thread.
    /// </summary>
    sealed class Call : IJob
    {
      public IServerChannelSink Next;
      public IServerChannelSinkStack Stack;
      public IMessage Request;
      public ITransportHeaders RequestHeaders;
      public Stream RequestStream;
      public IMessage Response;
      public ITransportHeaders ResponseHeaders;
      public Stream ResponseStream;
      public ServerProcessing Result;

      public void Invoke()
      {
        Result = Next.ProcessMessage( Stack, Request, RequestHeaders, RequestStream, out Response, out ResponseHeaders, out ResponseStream );
      }
    }
  }
}
