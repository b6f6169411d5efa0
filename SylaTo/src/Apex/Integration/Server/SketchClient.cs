using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Apex.Integration.Client;
using SylaTo;

namespace Apex.Integration.Server
{
	/// <summary>
	/// Drives the sketch program for an integrator's program: it answers for the sketch in the
	/// program's main window and for sketches read apart from it.
	/// </summary>
	public sealed class SketchClient : MarshalByRefObject, ISketchClient
	{
		private readonly RibbonHostForm form;

		internal SketchClient(RibbonHostForm form)
		{
			this.form = form;
		}

		public ISketch Sketch
		{
			get { return IsAppRunning ? new SketchProxy(form.Host.Document, form) : null; }
		}

		/// <summary>
		/// Closes the window, which ends the program when the integrator's sink lets it close.
		/// </summary>
		public void Exit()
		{
			form.Close();
		}

		public ISketch New()
		{
			form.ShowDocument(SketchDocument.New());
			return Sketch;
		}

		public ISketch NewAs(string path)
		{
			File.Delete(path);
			SketchDocument document = SketchDocument.New();
			document.Save(path);
			form.ShowDocument(document);
			return Sketch;
		}

		/// <summary>
		/// A sketch read from the file and kept apart from the window.
		/// </summary>
		public ISketch Open(string path)
		{
			return new SketchProxy(SketchDocument.Load(path), null);
		}

		public ISketch OpenToPage(string path, int pageIndex)
		{
			ISketch sketch = Open(path);
			sketch.PageIndex = pageIndex;
			return sketch;
		}

		public ISketch OpenFromBase64String(string base64Sketch, int pageIndex = 0)
		{
			ISketch sketch = new SketchProxy(SketchDocument.Read(new MemoryStream(Convert.FromBase64String(base64Sketch))), null);
			sketch.PageIndex = pageIndex;
			return sketch;
		}

		/// <summary>
		/// The sketch in the window, as a base64 string of its file.
		/// </summary>
		public string SaveAsBase64String()
		{
			form.Host.WriteBack();
			MemoryStream stream = new MemoryStream();
			form.Host.Document.Write(stream);
			return Convert.ToBase64String(stream.ToArray());
		}

		/// <summary>
		/// Writes each page of the sketch in the window as a PNG file, page1.png, page2.png, ...,
		/// into the folder; the options Draft, Transparent, Color and Dpi75 to Dpi600 apply, and
		/// Quiet and PDFA, which no PNG image has a use for, are taken and left alone.
		/// </summary>
		public void ExportPageImages(string path, string options = "")
		{
			Directory.CreateDirectory(path);
			SketchDocument document = form.Host.Document;
			for (int index = 0; index < document.GetPages().Count; index++)
			{
				using (System.Drawing.Image image = PageImage.Render(document, index, options))
				{
					image.Save(Path.Combine(path, "page" + (index + 1) + ".png"), System.Drawing.Imaging.ImageFormat.Png);
				}
			}
		}

		public string AreaCodeTableUrl { get; set; }

		public bool IsAppRunning
		{
			get { return !form.IsDisposed; }
		}

		/// <summary>
		/// The folder of the program, wherever the integrator runs from.
		/// </summary>
		public string AppPath
		{
			get { return Path.GetDirectoryName(typeof(SketchClient).Assembly.Location); }
		}

		/// <summary>
		/// The page shown in the window as a base64 string of a PNG image.
		/// </summary>
		public string ExportPageAsBase64(string options = "")
		{
			SketchDocument document = form.Host.Document;
			using (System.Drawing.Image image = PageImage.Render(document, document.GetPages().IndexOf(form.Host.Page), options))
			using (MemoryStream stream = new MemoryStream())
			{
				image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
				return Convert.ToBase64String(stream.ToArray());
			}
		}
	}
}
