/*
 * COM-visible lookup that turns a name into a string value or a display name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
public interface IResourceLookup
{
	string GetStringValue(string name);
	string GetDisplayName(string name);
}
