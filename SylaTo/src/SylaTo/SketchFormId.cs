/*
 * Form identifiers grouped in numeric bands; this is not a flags enum, so compare whole values.
 */
using System;
using System.Runtime.InteropServices;
namespace SylaTo
{
	[Serializable]
	[ComVisible(false)]
	public enum SketchFormId
	{
		Unknown = 0,
		/// <summary>
		/// Band from 0x100 to 0x10A.
		/// </summary>
		StandardLegal = 256,
		StandardLetter = 257,
		FullLegal = 258,
		FullLetter = 259,
		AllPageLetter = 260,
		AllPageLegal = 261,
		StandardWinSketch = 262,
		FullWinSketch = 263,
		StandardA4 = 264,
		FullA4 = 265,
		AllPageA4 = 266,
		LegalImageOnly = 1,
		LetterImageOnly = 2,
		/// <summary>
		/// Further bands begin at 0x2000, 0x4000 and 0x8000.
		/// </summary>
		StandardWinSketchIntegration = 8192,
		StandardUssSketchIntegration = 8193,
		UssFullPageForm = 8194,
		AlmWinSketchIntegration = 16384,
		AlmFullPageForm = 16385,
		AlmAllPageForm = 16386,
		FullWinSketchIntegration = 32768
	}
}
