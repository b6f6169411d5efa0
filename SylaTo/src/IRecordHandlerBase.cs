using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IRecordHandlerBase
{
	/// <summary>
	/// These methods have the same signatures as the other record handler interfaces.
	/// </summary>
	bool HandleFirst(vm sender, us e);
	bool HandleSecond(vm sender, us e);
	bool HandleThird(vm sender, us e);
}
