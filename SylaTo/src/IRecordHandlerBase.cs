/*
 * Three generic record callbacks that share the RecordSource and RecordEventArgs signature of the
 * other record handlers.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IRecordHandlerBase
{
	bool HandleFirst(RecordSource sender, RecordEventArgs e);
	bool HandleSecond(RecordSource sender, RecordEventArgs e);
	bool HandleThird(RecordSource sender, RecordEventArgs e);
}
