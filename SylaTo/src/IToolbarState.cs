/*
 * Toolbar checked and enabled queries, command attempts, refresh, reset, and StateChanged add and
 * remove methods.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IToolbarState
{
	bool IsCheckedPrimary();
	bool IsCheckedSecondary();
	bool IsEnabledPrimary();
	bool IsEnabledSecondary();
	bool TryExecute(IEditCommand command);
	/// <summary>
	/// Calling SetVisible() with no argument passes false.
	/// </summary>
	void SetVisible(bool visible = false);
	void Refresh();
	void Reset();
	void add_StateChanged(EventHandler handler);
	void remove_StateChanged(EventHandler handler);
}
