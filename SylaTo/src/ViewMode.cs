/*
 * Nine view modes, with Normal at 0 as the default.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public enum ViewMode
{
	Normal,
	FitWidth,
	FitHeight,
	FitPage,
	ActualSize,
	Thumbnail,
	Presentation,
	Split,
	Overlay
}
