/*
 * Binds two kernel32 functions through P/Invoke, returning the calling thread's identifier and
 * that thread's last error code as unsigned 32-bit values.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Windows.Interop
{
    internal static class Kernel32
    {
        [DllImport( "Kernel32", EntryPoint = "GetCurrentThreadId" )]
        public static extern UInt32 GetCurrentThreadId();

        [DllImport( "Kernel32", EntryPoint = "GetLastError" )]
        public static extern UInt32 GetLastError();
    }
}
