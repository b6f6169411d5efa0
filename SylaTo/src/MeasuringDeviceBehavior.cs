/// <summary>
/// How a measuring device's readings are taken into the sketch.
/// </summary>
public enum MeasuringDeviceBehavior
{
    Interactive
}
