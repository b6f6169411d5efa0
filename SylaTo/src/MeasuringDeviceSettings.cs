/*
 * Keeps the measuring behavior and direction as static values, so every subclass and instance
 * reads and writes one shared pair through the get and set methods.
 */
using System.Windows.Forms;

using SylaTo;

[System.Runtime.InteropServices.ComVisible(false)]
public abstract class MeasuringDeviceSettings : ToolBase
{
    #region Behavior
    /// <summary>
    /// Defaults hold until SetBehavior or SetDirection is called.
    /// </summary>
    private static MeasuringDeviceBehavior behavior = MeasuringDeviceBehavior.Interactive;
    public static MeasuringDeviceBehavior GetBehavior()
    {
        return behavior;
    }
    public static void SetBehavior(MeasuringDeviceBehavior value)
    {
        behavior = value;
    }
    private static MeasuringDeviceDirection direction = MeasuringDeviceDirection.Absolute;
    public static MeasuringDeviceDirection GetDirection()
    {
        return direction;
    }
    public static void SetDirection(MeasuringDeviceDirection value)
    {
        direction = value;
    }
    #endregion

}
