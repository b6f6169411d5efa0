namespace Apex.Integration
{
  /// <summary>
  /// Start-up configuration handed to the sketch application by an IBootstrapProvider.
  /// </summary>
  public sealed class Configuration
  {
  }
}
