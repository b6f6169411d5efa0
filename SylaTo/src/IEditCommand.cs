/// <summary>
/// A change to a document. Running it again undoes it, and once more redoes it.
/// </summary>
public interface IEditCommand
{
    void Run();
}
