/*
 * Record open, change and close callbacks that take the same arguments as the other record
 * handlers.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IRecordHandlerMain
{
	bool OnRecordOpen(RecordSource sender, RecordEventArgs e);
	bool OnRecordChange(RecordSource sender, RecordEventArgs e);
	bool OnRecordClose(RecordSource sender, RecordEventArgs e);
}
