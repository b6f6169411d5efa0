namespace Apex.UI.Input
{
    /// <summary>
    /// A device that input comes from.
    /// </summary>
    public interface IInputSource
    {
    }
}
