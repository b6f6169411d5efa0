/*
 * Declares the seven callbacks a device handler implements, each given the input source with its
 * event data and answering with a bool.
 */
using System;

namespace Apex.UI.Input
{
    /// <summary>
    /// Takes the events of an input device; true means handled.
    /// </summary>
    public interface IDeviceInputHandler
    {
        bool OnDeviceKey(IInputSource source, DeviceKeyEventArgs e);

        /// <summary>
        /// Connection, trigger, disconnection and idle events pass plain EventArgs, so the source
        /// is their only data.
        /// </summary>
        bool OnDeviceConnected(IInputSource source, EventArgs e);

        bool OnDeviceTrigger(IInputSource source, EventArgs e);

        bool OnDeviceValue(IInputSource source, DeviceValueEventArgs e);

        bool OnDeviceDisconnected(IInputSource source, EventArgs e);

        bool OnDeviceIdle(IInputSource source, EventArgs e);

        bool OnDeviceButton(IInputSource source, DeviceButtonEventArgs e);
    }
}
