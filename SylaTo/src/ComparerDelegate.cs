/*
 * Generic test on two values that returns a bool, not an ordering integer.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public delegate bool ComparerDelegate<T>(T first, T second);
