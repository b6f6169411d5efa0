// Stand-in for the laser distance meter's device library (Apex.Disto): the key and measurement
// event arguments, the device keys, the device contract and the serial link's state. No device is
// rebuilt; the serial link is idle unless a caller says a response is pending.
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
