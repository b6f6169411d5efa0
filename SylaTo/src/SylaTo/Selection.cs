namespace SylaTo
{
	/// <summary>
	/// The items selected in a measure session.
	/// </summary>
	public sealed class Selection
	{
	}
}
