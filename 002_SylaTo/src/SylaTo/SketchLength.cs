namespace SylaTo
{
	/// <summary>
	/// Names of the length units of a sketch.
	/// </summary>
	public static class SketchLength
	{
		private static readonly string[] Names = { "Millimeters", "Centimeters", "Meters", "Kilometers", "Inches", "Feet", "Yards", "Miles", "Rods", "Chains" };

		private static readonly string[] Abbreviations = { "mm", "cm", "m", "km", "in", "ft", "yd", "mi", "rd", "ch" };

		public static string GetUnitsName(SketchUnit units, bool abbreviated)
		{
			return (abbreviated ? Abbreviations : Names)[(int)units];
		}
	}
}
