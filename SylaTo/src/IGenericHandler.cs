using System;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IGenericHandler
{
	bool OnGenericEvent(vi sender, EventArgs e);
	/// <summary>
	/// The self-referencing constraint requires T to derive from vs of T itself.
	/// </summary>
	bool HandleItem<T>(vi sender, T item) where T : vs<T>;
	bool HandleItemAsync<T>(vi sender, T item) where T : vs<T>;
}
