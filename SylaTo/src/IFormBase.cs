/// <summary>
/// Showing, hiding and redrawing a form; IShowableView hides these with its own members.
/// </summary>
interface IFormBase
{
    void Hide();

    void Refresh();

    void Show();
}
