/// <summary>
/// Base of the program's tools.
/// </summary>
public abstract class ToolBase
{
}
