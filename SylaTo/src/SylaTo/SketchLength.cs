namespace SylaTo
{
	/// <summary>
	/// Names of the length units of a sketch.
	/// </summary>
	public static class SketchLength
	{
		private static readonly string[] Names = { "Millimeters", "Centimeters", "Meters", "Kilometers", "Inches", "Feet", "Yards", "Miles", "Rods", "Chains" };

		private static readonly string[] Abbreviations = { "mm", "cm", "m", "km", "in", "ft", "yd", "mi", "rd", "ch" };

		private static readonly double[] UnitsPerInch = { 25.4, 2.54, 0.0254, 0.0000254, 1d, 1d / 12d, 1d / 36d, 1d / 63360d, 1d / 198d, 1d / 792d };

		/// <summary>
		/// How many of the units one inch is.
		/// </summary>
		public static double PerInch(SketchUnit units)
		{
			return UnitsPerInch[(int)units];
		}

		public static string GetUnitsName(SketchUnit units, bool abbreviated)
		{
			return (abbreviated ? Abbreviations : Names)[(int)units];
		}
	}
}
