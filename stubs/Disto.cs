// Stand-in for the laser distance meter's device library (Apex.Disto): the key and measurement
// event arguments, the device keys, the device contract, a device and the serial link's state. No
// device is rebuilt: without hardware, the device raises its events only when a caller does, and
// the serial link is idle unless a caller says a response is pending.
using System;

namespace Apex.Disto
{
    public enum DeviceKey
    {
        None,
        Key1,
        Key2,
        Key3,
        Key4
    }

    public interface IMeasuringDevice
    {
        /// <summary>The device's trigger was pressed.</summary>
        event EventHandler Triggered;

        /// <summary>The device measured a distance.</summary>
        event EventHandler<MeasuredEventArgs> Measured;
    }

    /// <summary>
    /// The laser meter on the serial link. With no hardware here, its events come only from the
    /// calls below.
    /// </summary>
    public class MeasuringDevice : IMeasuringDevice
    {
        public event EventHandler Triggered;

        public event EventHandler<MeasuredEventArgs> Measured;

        public void Trigger()
        {
            Triggered?.Invoke(this, EventArgs.Empty);
        }

        public void Measure(DeviceKey key, double distance)
        {
            Measured?.Invoke(this, new MeasuredEventArgs(key, distance));
        }
    }

    public class KeyPressEventArgs : System.EventArgs
    {
        public KeyPressEventArgs(DeviceKey key)
        {
            Key = key;
        }

        public DeviceKey Key { get; private set; }
    }

    /// <summary>A measured distance, with the key that took it.</summary>
    public class MeasuredEventArgs : KeyPressEventArgs
    {
        public MeasuredEventArgs(DeviceKey key, double distance) : base(key)
        {
            Distance = distance;
        }

        public double Distance { get; private set; }
    }

    public class SerialLink
    {
        public bool ExpectingResponse { get; set; }
    }
}
