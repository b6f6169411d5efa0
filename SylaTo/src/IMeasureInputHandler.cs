using System.Runtime.InteropServices;
using Apex.Disto;

/// <summary>
/// This file does not import Windows Forms, so KeyPressEventArgs resolves through Apex.Disto or the
/// global namespace.
/// </summary>
[ComVisible(false)]
public interface IMeasureInputHandler
{
	bool OnKeyPressMeasure(uo device, KeyPressEventArgs e);
	bool OnMeasured(uo device, MeasuredEventArgs e);
}
