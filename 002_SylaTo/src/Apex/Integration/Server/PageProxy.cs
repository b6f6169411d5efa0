using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Apex.Integration.Client;
using SylaTo;

namespace Apex.Integration.Server
{
	/// <summary>
	/// A page of a sketch for an integrator: its areas as proxies, its reference points and its
	/// image.
	/// </summary>
	sealed class PageProxy : IPage
	{
		private readonly SketchDocument document;

		private readonly SketchPage page;

		public PageProxy(SketchDocument document, SketchPage page)
		{
			this.document = document;
			this.page = page;
		}

		/// <summary>
		/// The area's figures; deleting it removes it from the page as one undoable edit.
		/// </summary>
		private AreaProxy ToProxy(SketchArea area, bool withRelations = true)
		{
			Area record = area.ToArea();
			return new AreaProxy
			{
				Deleter = () => document.a(new ValueCommand<bool>(true, remove =>
				{
					if (remove)
					{
						page.Source.Areas.Remove(record);
					}
					else
					{
						page.Source.Areas.Insert(area.GetIndex(), record);
					}
					return !remove;
				})),
				Code = area.Code,
				Name = area.Name,
				Description = area.Description,
				UniqueId = area.GetIndex() + 1,
				Multiplier = area.Multiplier,
				Sign = area.Sign,
				NetArea = area.NetArea,
				BaseArea = area.BaseArea,
				Perimeter = area.Perimeter,
				WallArea = area.WallArea,
				AverageWallHeight = area.AverageWallHeight,
				Tags = area.GetTags().Select(t => new TagProxy(t.Name, t.Value)).ToArray(),
				SubtractedFrom = withRelations && area.SubtractedFrom != null ? ToProxy(area.SubtractedFrom, false) : null,
				SubtractedAreas = withRelations ? area.SubtractedAreas.Select(a => ToProxy(a, false)).ToArray() : new AreaProxy[0]
			};
		}

		public IArea this[int index]
		{
			get { return new Client.Area(ToProxy(page.Areas.GetAt(index))); }
		}

		public int Count
		{
			get { return page.Areas.Count; }
		}

		public IGeoReferencePointCollection GeoReferencePoints
		{
			get { return new GeoReferencePointCollection(page.GetGeoreference(true)); }
		}

		/// <summary>
		/// The areas whose boundary has length; the filter can leave out the areas subtracted from
		/// another.
		/// </summary>
		public IAreaCollection GetDefinedAreas(DefinedAreaFilter filter = DefinedAreaFilter.None)
		{
			return new AreaCollection(page.Areas
				.Where(a => a.Perimeter > 0 && (filter != DefinedAreaFilter.ExcludeAutoSubtractedAreas || a.SubtractedFrom == null))
				.Select(a => ToProxy(a)).ToArray());
		}

		public Image ToImage()
		{
			return PageImage.Render(document, document.GetPages().IndexOf(page), "Color");
		}

		[Obsolete("Use IPage.ToImage or ISketchClient.ExportPageImages instead.")]
		public void Save(SketchImageFormat format, string path)
		{
			ImageFormat[] formats = { ImageFormat.Bmp, ImageFormat.Jpeg, ImageFormat.Gif, ImageFormat.Tiff, ImageFormat.Png };
			using (Image image = ToImage())
			{
				image.Save(path, formats[(int)format]);
			}
		}
	}
}
