using System;

namespace Apex.UI.Input
{
    /// <summary>
    /// A key pressed on an input device.
    /// </summary>
    public class DeviceKeyEventArgs : EventArgs
    {
        public Apex.Disto.DeviceKey Key { get; private set; }

        public DeviceKeyEventArgs(Apex.Disto.DeviceKey key)
        {
            Key = key;
        }
    }
}
