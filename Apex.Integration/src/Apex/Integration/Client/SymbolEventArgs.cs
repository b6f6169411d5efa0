using System;

namespace Apex.Integration.Client
{
  /// <summary>
  /// Data of a symbol event.
  /// </summary>
  [Serializable]
  public class SymbolEventArgs : EventArgs
  {
  }
}
