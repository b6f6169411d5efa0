using System;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IGenericHandler
{
	bool OnGenericEvent(GenericEventSource sender, EventArgs e);
	/// <summary>
	/// The self-referencing constraint requires T to derive from IHandledItem of T itself.
	/// </summary>
	bool HandleItem<T>(GenericEventSource sender, T item) where T : IHandledItem<T>;
	bool HandleItemAsync<T>(GenericEventSource sender, T item) where T : IHandledItem<T>;
}
