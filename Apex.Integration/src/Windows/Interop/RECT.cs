/*
 * Holds four 32-bit edges in left, top, right, bottom order, like Win32 RECT.
 */
using System;

namespace Windows.Interop
{
    internal struct RECT
    {
        private Int32 left;
        private Int32 top;
        private Int32 right;
        private Int32 bottom;
    }
}
