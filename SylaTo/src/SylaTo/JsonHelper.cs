using Newtonsoft.Json;

namespace SylaTo
{
	/// <summary>
	/// Writes objects as JSON, following their JsonProperty and DataMember settings.
	/// </summary>
	public static class JsonHelper
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value);
		}
	}
}
