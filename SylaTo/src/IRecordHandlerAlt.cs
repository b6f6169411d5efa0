using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IRecordHandlerAlt
{
	/// <summary>
	/// This interface is kept apart from IRecordHandlerMain, so a class can take insert, update and
	/// remove alone.
	/// </summary>
	bool OnRecordInsert(vm sender, us e);
	bool OnRecordUpdate(vm sender, us e);
	bool OnRecordRemove(vm sender, us e);
}
