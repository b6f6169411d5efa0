using System.Collections.Generic;
using System.Linq;

namespace SylaTo
{
	/// <summary>
	/// The layers of a sketch.
	/// </summary>
	public sealed class LayerCollection : List<LayerProperties>
	{
		private readonly CommandHost host;

		public LayerCollection(CommandHost host)
		{
			this.host = host;
		}

		/// <summary>
		/// Gives the layers of the given names the given hidden flags, each change a command of the
		/// host's open edit.
		/// </summary>
		public void SetHidden(IEnumerable<LayerProperties> changes)
		{
			foreach (LayerProperties change in changes)
			{
				LayerProperties layer = this.FirstOrDefault(l => l.Name == change.Name);
				if (layer != null && layer.Hidden != change.Hidden)
				{
					host.Run(new ValueCommand<bool>(change.Hidden, hidden =>
					{
						bool previous = layer.Hidden;
						layer.Hidden = hidden;
						return previous;
					}));
				}
			}
		}

		public bool IsHidden(string name)
		{
			LayerProperties layer = this.FirstOrDefault(l => l.Name == name);
			return layer != null && layer.Hidden;
		}
	}
}
