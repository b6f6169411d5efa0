/*
 * Supplies a Configuration together with the ProcessStartInfo used to launch a process.
 */
using System.Diagnostics;

namespace Apex.Integration
{
  public interface IBootstrapProvider
  {
    Configuration Configuration { get; }
    ProcessStartInfo ProcessInfo { get; }
  }
}
