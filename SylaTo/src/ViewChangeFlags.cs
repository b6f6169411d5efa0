using System;
using System.Runtime.InteropServices;

[Serializable]
[ComVisible(true)]
[Flags]
public enum ViewChangeFlags
{
	None = 0x0,
	IncludeText = 0x1,
	IncludeLines = 0x2,
	IncludeImages = 0x4,
	IncludeDimensions = 0x8,
	IncludeLayers = 0x10,
	IncludeBlocks = 0x20,
	IncludeHatch = 0x40,
	IncludeMetadata = 0x80,
	IncludeFonts = 0x100,
	/// <summary>
	/// IncludeAll is its own bit, 0x200, and not the union of the other flags.
	/// </summary>
	IncludeAll = 0x200,
	TextAndLines = 0x3,
	ImagesAndDimensions = 0xC,
	/// <summary>
	/// The names the view reports its changes under, on the same bits.
	/// </summary>
	Pan = 0x1,
	ZoomIn = 0x2,
	ZoomOut = 0x4,
	UnitsIncreased = 0x8,
	UnitsDecreased = 0x10,
	WidthIncreased = 0x20,
	WidthDecreased = 0x40,
	HeightIncreased = 0x80,
	HeightDecreased = 0x100,
	DeviceChanged = 0x200,
	AdjustZoom = 0x6
}
