/*
 * Declares the ISink base interface, whose single member is Clear, plus the delegate types for
 * symbol and sketch-item events.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters;

namespace Apex.Integration
{
  [SuppressMessage( "Microsoft.Design", "CA1040:AvoidEmptyInterfaces", Scope = "type", Target = "Apex.Integration.ISink" )]
  [ComVisible( false )]
  public interface ISink
  {
    void Clear();
  }
}

namespace Apex.Integration.Client
{
  /// <summary>
  /// The sender-plus-args shape lets these delegates back ordinary C# events.
  /// </summary>
  public delegate void SymbolEventHandler( object sender, SymbolEventArgs e );

  public delegate void SketchItemEventHandler( object sender, SketchItemEventArgs e );
}
