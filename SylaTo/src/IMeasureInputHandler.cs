/*
 * Callbacks from a measuring device for key presses and completed measurements, each given the
 * device.
 */
using System.Runtime.InteropServices;
using Apex.Disto;

[ComVisible(false)]
public interface IMeasureInputHandler
{
	bool OnKeyPressMeasure(IMeasuringDevice device, KeyPressEventArgs e);
	bool OnMeasured(IMeasuringDevice device, MeasuredEventArgs e);
}
