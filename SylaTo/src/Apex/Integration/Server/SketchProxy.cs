using System;
using System.IO;
using System.Linq;
using Apex.CAD.SceneGraph;
using Apex.Integration.Client;
using SylaTo;

namespace Apex.Integration.Server
{
	/// <summary>
	/// A sketch for an integrator: the one in the window, or one read from a file and kept apart
	/// from it.
	/// </summary>
	sealed class SketchProxy : MarshalByRefObject, ISketch
	{
		private readonly SketchDocument document;

		private readonly RibbonHostForm form;

		private int pageIndex;

		public SketchProxy(SketchDocument document, RibbonHostForm form)
		{
			this.document = document;
			this.form = form;
		}

		private bool InWindow
		{
			get { return form != null && !form.IsDisposed && form.Host.Document == document; }
		}

		public IPage this[int index]
		{
			get { return new PageProxy(document, document.GetPages().GetAt(index), InWindow ? form.Events : null); }
		}

		public int Count
		{
			get { return document.GetPages().Count; }
		}

		public int PageIndex
		{
			get { return InWindow ? document.GetPages().IndexOf(form.Host.Page) : pageIndex; }
			set
			{
				if (value < 0 || value >= Count)
				{
					throw new ArgumentOutOfRangeException("value");
				}
				pageIndex = value;
				if (InWindow)
				{
					form.Host.ShowPage(value);
					form.Events.OnViewPageChanged(new SketchItemEventArgs(value));
				}
			}
		}

		public string Name
		{
			get { return document.FileName == null ? "Untitled" : Path.GetFileNameWithoutExtension(document.FileName); }
		}

		public ISubject Subject
		{
			get { return new SubjectProxy(document); }
		}

		/// <summary>
		/// The window goes on with a new sketch; unsaved changes are dropped.
		/// </summary>
		public void Close()
		{
			if (InWindow)
			{
				form.ShowDocument(SketchDocument.New());
			}
		}

		public void Save()
		{
			if (document.FileName == null)
			{
				throw new InvalidOperationException("The sketch has no file yet; use SaveAs.");
			}
			SaveAs(document.FileName);
		}

		public void SaveAs(string path)
		{
			if (InWindow)
			{
				form.SaveTo(path);
			}
			else
			{
				document.Save(path);
			}
		}

		/// <summary>
		/// Fits the window onto the area of the shown page whose unique id is the key.
		/// </summary>
		public bool ZoomToItem(int keyCode)
		{
			if (!InWindow)
			{
				return false;
			}
			SketchArea area = form.Host.Page.Areas.FirstOrDefault(a => a.GetIndex() + 1 == keyCode);
			if (area == null)
			{
				return false;
			}
			AxfPolyline boundary = (AxfPolyline)form.Host.Page.Source.Entities[area.ToArea().boundaryPolylineIndex];
			form.Host.View.Drawing.FitTo(boundary.Vertices.Min(v => v.X), boundary.Vertices.Min(v => v.Y), boundary.Vertices.Max(v => v.X), boundary.Vertices.Max(v => v.Y), ViewChangeFlags.Pan | ViewChangeFlags.AdjustZoom, 0.1f);
			return true;
		}

		public ISketchLayerCollection GetLayers()
		{
			return new SketchLayerCollection(document.Layers().Select(l => (ISketchLayer)new SketchLayer(l.Name, l.Hidden)));
		}

		/// <summary>
		/// Applies the hidden flags as one undoable edit.
		/// </summary>
		public void SetLayers(ISketchLayerCollection layers)
		{
			document.BeginEdit();
			document.Layers().SetHidden(layers.Cast<ISketchLayer>().Select(l => new LayerProperties(l.Name, l.Hidden)).ToList());
			document.EndEdit();
		}
	}
}
