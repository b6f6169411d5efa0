using Microsoft.Ink;

namespace Apex.UI.Input
{
    /// <summary>
    /// What a pen does when no tool takes its input: strokes are kept as ink on the device.
    /// </summary>
    public sealed class DefaultInkHandler
    {
        public static readonly DefaultInkHandler Instance = new DefaultInkHandler();

        public bool OnStroke(InkInputDevice device, InkCollectorStrokeEventArgs e)
        {
            device.Strokes.Add(e);
            return true;
        }
    }
}
