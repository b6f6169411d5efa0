using System;

namespace Apex.UI.Input
{
    /// <summary>
    /// A value an input device sent.
    /// </summary>
    public class DeviceValueEventArgs : EventArgs
    {
        public double Value { get; private set; }

        public DeviceValueEventArgs(double value)
        {
            Value = value;
        }
    }
}
