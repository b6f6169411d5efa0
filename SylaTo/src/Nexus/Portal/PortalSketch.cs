namespace Nexus.Portal
{
	/// <summary>
	/// A sketch exchanged with the web portal; a sketch the portal knows carries its portal header.
	/// </summary>
	class PortalSketch
	{
		public string PortalHeader;
	}
}
