using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using SylaTo;

namespace Apex.Integration.Server
{
	/// <summary>
	/// Draws a page of a sketch as an image of its print area, at 150 dots per inch unless the
	/// options say Dpi75, Dpi300 or Dpi600, on white unless they say Transparent, in grey unless
	/// they say Color, and with a draft watermark when they say Draft.
	/// </summary>
	static class PageImage
	{
		public static Bitmap Render(SketchDocument document, int pageIndex, string options)
		{
			string[] words = (options ?? "").Split(',').Select(w => w.Trim().ToUpperInvariant()).ToArray();
			int dpi = words.Contains("DPI75") ? 75 : words.Contains("DPI300") ? 300 : words.Contains("DPI600") ? 600 : 150;
			SketchPage page = document.GetPages().GetAt(pageIndex);
			double width = page.Source.PrintWidth > 0 ? page.Source.PrintWidth : 8.5, height = page.Source.PrintHeight > 0 ? page.Source.PrintHeight : 11;
			Bitmap bitmap = new Bitmap((int)Math.Round(width * dpi), (int)Math.Round(height * dpi));
			bitmap.SetResolution(dpi, dpi);
			PageScene scene = new PageScene(document, page);
			DrawingView view = new DrawingView(new Apex.CAD.SceneGraph.RenderTarget(new Rectangle(Point.Empty, bitmap.Size), new SizeF(dpi, dpi)));
			view.SnapEnabled = false;
			view.UnitsPerWidth = (float)((page.Source.Scale > 0 ? page.Source.Scale : SketchPage2.DefaultScale) * SketchLength.PerInch(document.GetUnits()));
			double minX, minY, maxX, maxY;
			view.GetExtents(scene.Root, out minX, out minY, out maxX, out maxY);
			view.FitTo(minX, minY, maxX, maxY, ViewChangeFlags.Pan, 0f);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				view.Render(scene.Root, words.Contains("TRANSPARENT") ? Color.Transparent : Color.White, graphics);
				if (words.Contains("DRAFT"))
				{
					// The word across the middle of the page, along its diagonal, in light grey.
					graphics.TranslateTransform(bitmap.Width / 2f, bitmap.Height / 2f);
					graphics.RotateTransform((float)(-Math.Atan2(bitmap.Height, bitmap.Width) * 180d / Math.PI));
					using (Font font = new Font("Arial", bitmap.Width / 5f, FontStyle.Bold, GraphicsUnit.Pixel))
					using (Brush brush = new SolidBrush(Color.FromArgb(96, Color.Gray)))
					using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
					{
						graphics.DrawString("DRAFT", font, brush, 0f, 0f, format);
					}
				}
			}
			if (words.Contains("COLOR"))
			{
				return bitmap;
			}
			Bitmap grey = new Bitmap(bitmap.Width, bitmap.Height);
			grey.SetResolution(dpi, dpi);
			using (bitmap)
			using (Graphics graphics = Graphics.FromImage(grey))
			using (ImageAttributes attributes = new ImageAttributes())
			{
				float[] weights = { 0.3f, 0.59f, 0.11f };
				attributes.SetColorMatrix(new ColorMatrix(new[] { Row(weights[0]), Row(weights[1]), Row(weights[2]), new float[] { 0, 0, 0, 1, 0 }, new float[] { 0, 0, 0, 0, 1 } }));
				graphics.DrawImage(bitmap, new Rectangle(Point.Empty, grey.Size), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, attributes);
			}
			return grey;
		}

		private static float[] Row(float weight)
		{
			return new[] { weight, weight, weight, 0f, 0f };
		}
	}
}
