using System.Collections.Generic;

namespace SylaTo
{
	/// <summary>
	/// Reads the section and floors that a layer name lists: words S&lt;n&gt; and F&lt;n&gt;,
	/// separated by spaces, underscores or dashes, as in "S2 F1 F3 Walls". A name without a section
	/// word is in section 0.
	/// </summary>
	public sealed class LayerKeyParser
	{
		private int section;

		private readonly List<int> floors = new List<int>();

		/// <summary>Parses a layer name.</summary>
		public static LayerKeyParser Parse(string name)
		{
			LayerKeyParser key = new LayerKeyParser();
			foreach (string word in name.Split(' ', '_', '-'))
			{
				int number;
				if (word.Length < 2 || !int.TryParse(word.Substring(1), out number) || number < 0)
				{
					continue;
				}
				char kind = char.ToUpperInvariant(word[0]);
				if (kind == 'S')
				{
					key.section = number;
				}
				else if (kind == 'F' && !key.floors.Contains(number))
				{
					key.floors.Add(number);
				}
			}
			return key;
		}

		/// <summary>The section.</summary>
		public int Section()
		{
			return section;
		}

		/// <summary>The floors.</summary>
		public IEnumerable<int> Floors()
		{
			return floors;
		}
	}
}
