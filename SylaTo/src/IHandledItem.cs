/// <summary>
/// Constraint of items handled by IGenericHandler.
/// </summary>
public interface IHandledItem<T>
{
}
