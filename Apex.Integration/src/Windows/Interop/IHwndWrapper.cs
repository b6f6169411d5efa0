/*
 * Exposes a window handle, its source object, whether it exists, and create/destroy events.
 */
using System;

namespace Windows.Interop
{
    internal interface IHwndWrapper
    {
        IntPtr Handle { get; }

        Object Source { get; }

        event EventHandler HandleCreated;

        event EventHandler HandleDestroyed;

        bool IsHandleCreated { get; }
    }
}
