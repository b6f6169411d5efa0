using System;
using System.Linq;

namespace Apex.Integration
{
  /// <summary>
  /// Start-up configuration handed to the sketch application by an IBootstrapProvider: the
  /// loopback port on which the program serves the integration, and how long the start waits
  /// for it to answer.
  /// </summary>
  public sealed class Configuration
  {
    const string Switch = "/integration-port:";

    public int Port { get; set; } = 18650;

    public TimeSpan StartTimeout { get; set; } = TimeSpan.FromSeconds( 30 );

    /// <summary>
    /// What the program is handed on its command line.
    /// </summary>
    internal string Argument
    {
      get { return Switch + Port; }
    }

    internal string Url
    {
      get { return "tcp://127.0.0.1:" + Port + "/" + Server.SketchServer.ObjectUri; }
    }

    /// <summary>
    /// The configuration that a command line hands the program, or null when it hands none.
    /// </summary>
    internal static Configuration FromArguments( string[] args )
    {
      string argument = args.FirstOrDefault( a => a.StartsWith( Switch, StringComparison.Ordinal ) );
      return argument == null ? null : new Configuration { Port = int.Parse( argument.Substring( Switch.Length ) ) };
    }
  }
}
