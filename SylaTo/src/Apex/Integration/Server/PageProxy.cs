using System;
using System.Collections.Generic;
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
	sealed class PageProxy : MarshalByRefObject, IPage
	{
		private readonly SketchDocument document;

		private readonly SketchPage page;

		private readonly ISketchSink sink;

		/// <summary>
		/// A page of the sketch; the sink, if any, is told of the areas deleted.
		/// </summary>
		public PageProxy(SketchDocument document, SketchPage page, ISketchSink sink)
		{
			this.document = document;
			this.page = page;
			this.sink = sink;
		}

		/// <summary>
		/// The area's figures. Deleting it removes it from the page and setting its tags replaces
		/// them, each as one undoable edit; its tags and relations are read from the page when
		/// asked for.
		/// </summary>
		private AreaProxy ToProxy(SketchArea area)
		{
			Area record = area.ToArea();
			return new AreaProxy
			{
				Deleter = () =>
				{
					// An area that is no longer on its page was deleted already: nothing is recorded.
					if (!page.Source.Areas.Contains(record))
					{
						return;
					}
					document.Run(new ValueCommand<bool>(true, remove =>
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
					}));
					sink?.OnAreaRemoved(new SketchItemEventArgs(document.GetPages().IndexOf(page), area.GetIndex()));
				},
				TagReader = () => record.Tags.Select(t => new TagProxy(t.Name, t.Value)).ToArray(),
				TagWriter = tags => document.Run(new ValueCommand<List<AreaTag>>(tags.Select(t => new AreaTag(t.Name, t.Value)).ToList(), value =>
				{
					List<AreaTag> replaced = record.Tags;
					record.Tags = value;
					return replaced;
				})),
				FindSubtractedFrom = () => area.SubtractedFrom == null ? null : ToProxy(area.SubtractedFrom),
				FindSubtractedAreas = () => area.SubtractedAreas.Select(ToProxy).ToArray(),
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
				Breakdown = record.Breakdown.ToArray()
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
			get { return new GeoReferencePointCollection(page.GetGeoreference(true), document.GetUnits()); }
		}

		/// <summary>
		/// The areas whose boundary has length, then the labels whose whole text is wrapped in
		/// asterisks, as areas coded with the text between them that have no figures; the filter
		/// can leave out the areas subtracted from another.
		/// </summary>
		public IAreaCollection GetDefinedAreas(DefinedAreaFilter filter = DefinedAreaFilter.None)
		{
			int count = page.Source.Areas.Count;
			IEnumerable<AreaProxy> symbols = page.Source.Text
				.Select((label, index) => new { Text = label.Text ?? "", Id = count + index + 1 })
				.Where(label => label.Text.Length > 2 && label.Text[0] == '*' && label.Text[label.Text.Length - 1] == '*')
				.Select(label => new AreaProxy { Code = label.Text.Substring(1, label.Text.Length - 2), UniqueId = label.Id });
			return new AreaCollection(page.Areas.Where(a => a.Perimeter > 0).Select(ToProxy).Concat(symbols)
				.Where(a => filter != DefinedAreaFilter.ExcludeAutoSubtractedAreas || a.SubtractedFrom == null)
				.ToArray());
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
