using System.Configuration;

namespace Nexus.Properties
{
	/// <summary>
	/// The user's settings of the web portal, with their defaults in the attributes below.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		/// <summary>
		/// "none" until the user sets up a portal.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("none")]
		public string PortalMode
		{
			get { return (string)this["PortalMode"]; }
			set { this["PortalMode"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string PortalUrl
		{
			get { return (string)this["PortalUrl"]; }
			set { this["PortalUrl"] = value; }
		}

		/// <summary>
		/// The text library file; a relative path is taken from the program's folder. The
		/// program's own setting, not the user's, so saving the user's settings leaves it alone.
		/// </summary>
		[ApplicationScopedSetting]
		[DefaultSettingValue("TextLibrary.txt")]
		public string TextLibraryPath
		{
			get { return (string)this["TextLibraryPath"]; }
			set { this["TextLibraryPath"] = value; }
		}
	}
}
