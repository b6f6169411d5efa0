namespace Apex.UI.Input
{
    /// <summary>
    /// A part of the input chain that hands input on to behaviours.
    /// </summary>
    public interface IInputProcessingElement
    {
    }
}
