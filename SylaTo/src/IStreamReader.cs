/*
 * Internal reader of indexed points and rectangles from a stream passed in on each call.
 */
using System.IO;
using System.Drawing;

internal interface IStreamReader
{
	bool IsOpen();
	PointF ReadPointF(int index, Stream stream);
	RectangleF ReadRectangleF(int index, Stream stream);
}
