/*
 * Same shape as POINT but with 16-bit fields, like Win32 POINTS.
 */
using System;

namespace Windows.Interop
{
    internal struct POINTS
    {
        public Int16 x;
        public Int16 y;
    }
}
