using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Ink;

namespace Apex.UI.Input
{
    /// <summary>
    /// A pen on the canvas: its collector's events go to the input processing, and it keeps the
    /// strokes that handlers take as ink.
    /// </summary>
    public sealed class InkInputDevice
    {
        public readonly List<InkCollectorStrokeEventArgs> Strokes = new List<InkCollectorStrokeEventArgs>();

        private readonly InkCollector collector;

        public InkInputDevice(Control canvas, InputProcessing input)
        {
            collector = new InkCollector(canvas);
            collector.CursorDown += (s, e) => input.CursorDown(this, e);
            collector.SystemGesture += (s, e) => input.SystemGesture(this, e);
            collector.Stroke += (s, e) => input.Stroke(this, e);
            collector.Enabled = true;
        }
    }
}
