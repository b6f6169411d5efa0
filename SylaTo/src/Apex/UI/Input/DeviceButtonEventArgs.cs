using System;

namespace Apex.UI.Input
{
    /// <summary>
    /// A button of an input device.
    /// </summary>
    public class DeviceButtonEventArgs : EventArgs
    {
        public int Button { get; private set; }

        public DeviceButtonEventArgs(int button)
        {
            Button = button;
        }
    }
}
