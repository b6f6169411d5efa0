/// <summary>
/// Contract named by the program's views and forms.
/// </summary>
public interface IEventNotifier
{
}
