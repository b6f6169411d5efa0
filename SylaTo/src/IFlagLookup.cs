/*
 * COM-visible lookup that answers whether a named flag is present.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
public interface IFlagLookup
{
	bool HasFlag(string name);
}
