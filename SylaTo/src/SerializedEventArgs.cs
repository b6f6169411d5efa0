/// <summary>
/// Argument type named in handler signatures; it carries no data of its own.
/// </summary>
public sealed class SerializedEventArgs
{
}
