using System;

namespace SylaTo
{
	/// <summary>
	/// A layer of a sketch: its name and whether it is hidden.
	/// </summary>
	[Serializable]
	public sealed class LayerProperties
	{
		public readonly string Name;

		public bool Hidden;

		public LayerProperties(string name, bool hidden)
		{
			Name = name;
			Hidden = hidden;
		}

		/// <summary>
		/// A layer name is 1 to 255 characters, without control characters or any of &lt;&gt;/\":;?*|=`.
		/// </summary>
		public static bool IsValidName(string name)
		{
			if (string.IsNullOrEmpty(name) || name.Length > 255)
			{
				return false;
			}
			foreach (char c in name)
			{
				if (char.IsControl(c) || "<>/\\\":;?*|=`".IndexOf(c) >= 0)
				{
					return false;
				}
			}
			return true;
		}
	}
}
