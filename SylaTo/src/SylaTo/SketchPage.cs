using System.Linq;

namespace SylaTo
{
	/// <summary>
	/// A page of a sketch document, over the page read from the file.
	/// </summary>
	public sealed class SketchPage
	{
		public readonly SketchPage2 Source;

		public SketchPage(SketchPage2 source)
		{
			Source = source;
		}

		public SketchCollection<SketchArea> Areas
		{
			get { return new SketchCollection<SketchArea>(Source.Areas.Select((area, index) => new SketchArea(this, area, index))); }
		}

		/// <summary>
		/// The page's georeference; without create, null when the page has none.
		/// </summary>
		public Georeference GetGeoreference(bool create)
		{
			Georeference georef = Source.Georef;
			return create || georef.CoordinateSystem != null || georef.Points.Count != 0 ? georef : null;
		}

		internal void Write(BinaryDataWriter writer)
		{
			((IPageSerializable)Source).Write(writer);
		}
	}
}
