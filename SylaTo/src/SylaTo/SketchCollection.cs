using System.Collections.Generic;

namespace SylaTo
{
	/// <summary>
	/// The pages of a sketch or the areas of a page, by index.
	/// </summary>
	public sealed class SketchCollection<T> : List<T>
	{
		public SketchCollection()
		{
		}

		public SketchCollection(IEnumerable<T> items)
			: base(items)
		{
		}

		public T GetAt(int index)
		{
			return this[index];
		}
	}
}
