using System.Collections.Generic;
using Microsoft.Ink;

namespace Apex.UI.Input
{
    /// <summary>
    /// A pen on the canvas: it keeps the strokes that handlers take as ink.
    /// </summary>
    public sealed class InkInputDevice
    {
        public readonly List<InkCollectorStrokeEventArgs> Strokes = new List<InkCollectorStrokeEventArgs>();
    }
}
