/// <summary>
/// Data of a measure session's Measured event.
/// </summary>
public class MeasureEventArgs : System.EventArgs
{
}
