/*
 * Disposable timer whose Tick is joined through add_Tick and remove_Tick methods, not a declared
 * event, so += does not apply.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface ITimer : IDisposable
{
	bool Enabled
	{
		get;
		set;
	}
	int Interval
	{
		get;
		set;
	}
	void add_Tick(EventHandler value);
	void remove_Tick(EventHandler value);
	void Start();
	void Stop();
}
