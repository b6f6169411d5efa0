/*
 * Copies the given array into a private list that callers can only append to and enumerate in
 * insertion order.
 */
using System.Collections;
using System.Collections.Generic;

namespace SylaTo
{
	/// <summary>
	/// A growing list of names.
	/// </summary>
	public sealed class NameList<T> : IEnumerable<T>
	{
		private readonly List<T> items;

		public NameList(T[] items)
		{
			// Later changes to the caller's array do not show here; a null array throws
			// ArgumentNullException.
			this.items = new List<T>(items);
		}

		/// <summary>Adds an item.</summary>
		public void Add(T item)
		{
			items.Add(item);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
