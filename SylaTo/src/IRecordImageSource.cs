/*
 * Gives colors, a caption and an image for each record number.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IRecordImageSource
{
	Color GetForeColor(int recordNumber);
	Color GetBackColor(int recordNumber);
	Color GetBorderColor(int recordNumber);
	bool HasImage(int recordNumber);
	/// <summary>
	/// Declared as get_ methods, not properties, so callers invoke get_IsReadOnly() directly.
	/// </summary>
	bool get_IsReadOnly();
	string GetCaption(int recordNumber);
	bool get_IsLoaded();
	Image GetImage(int recordNumber);
}
