using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IRecordHandlerMain
{
	/// <summary>
	/// All three methods take the same sender and argument types.
	/// </summary>
	bool OnRecordOpen(vm sender, us e);
	bool OnRecordChange(vm sender, us e);
	bool OnRecordClose(vm sender, us e);
}
