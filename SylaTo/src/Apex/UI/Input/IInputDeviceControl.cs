namespace Apex.UI.Input
{
    /// <summary>
    /// Takes the key presses and measurements of a measuring device; true means handled.
    /// </summary>
    public interface IInputDeviceControl
    {
        bool OnKeyPress(IInputProcessingElement element, Apex.Disto.KeyPressEventArgs e);

        bool OnMeasured(IInputProcessingElement element, Apex.Disto.MeasuredEventArgs e);
    }
}
