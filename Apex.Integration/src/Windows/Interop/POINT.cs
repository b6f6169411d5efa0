/*
 * Pairs two signed 32-bit fields, x then y, like the Win32 POINT.
 */
using System;

namespace Windows.Interop
{
    internal struct POINT
    {
        public Int32 x;
        public Int32 y;
    }
}
