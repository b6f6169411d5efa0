/*
 * Record insert, update and remove callbacks, each given the RecordSource and its RecordEventArgs.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IRecordHandlerAlt
{
	bool OnRecordInsert(RecordSource sender, RecordEventArgs e);
	bool OnRecordUpdate(RecordSource sender, RecordEventArgs e);
	bool OnRecordRemove(RecordSource sender, RecordEventArgs e);
}
