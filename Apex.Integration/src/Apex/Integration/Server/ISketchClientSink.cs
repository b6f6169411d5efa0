/*
 * Extends ISink with two application-exit callbacks; only the closing one returns a bool.
 */
using System.Runtime.InteropServices;

using Apex.Integration.Client;

namespace Apex.Integration.Server
{
    [ComVisible( false )]
    public interface ISketchClientSink : ISink
    {
        void OnApplicationClosed();
        bool OnApplicationClosing();
    }
}
