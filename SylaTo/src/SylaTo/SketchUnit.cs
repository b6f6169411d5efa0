/*
 * Length units numbered 0 to 9, with Millimeter as the zero default; serialized as these numbers.
 */
using System;
using System.Runtime.InteropServices;
namespace SylaTo
{
	[Serializable]
	[ComVisible(false)]
	public enum SketchUnit
	{
		Millimeter = 0,
		Centimeter = 1,
		Meter = 2,
		Kilometer = 3,
		Inch = 4,
		Foot = 5,
		Yard = 6,
		Mile = 7,
		Rod = 8,
		Chain = 9
	}
}
