using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Nexus.Portal
{
	/// <summary>
	/// Sends messages to the web portal at an address as JSON over HTTP POST and checks its answer.
	/// </summary>
	class PortalClient
	{
		private static readonly HttpClient http = new HttpClient();

		private readonly Uri address;

		private readonly string textLibraryPath;

		public PortalClient(Uri address, string textLibraryPath)
		{
			this.address = address;
			this.textLibraryPath = textLibraryPath;
		}

		/// <summary>
		/// Uploads the text library file.
		/// </summary>
		public Task UploadTextLibrary()
		{
			return Send(PortalMessage.UploadTextLibrary(File.ReadAllText(textLibraryPath)));
		}

		/// <summary>
		/// Sends a message; an answer for another request, or with a status other than "ok", throws
		/// with what the portal said.
		/// </summary>
		public async Task<PortalMessage> Send(PortalMessage message)
		{
			StringContent content = new StringContent(JsonConvert.SerializeObject(message), Encoding.UTF8, "application/json");
			using (HttpResponseMessage response = await http.PostAsync(address, content).ConfigureAwait(false))
			{
				string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				PortalMessage answer;
				try
				{
					answer = JsonConvert.DeserializeObject<PortalMessage>(body);
				}
				catch (JsonException)
				{
					answer = null;
				}
				if (answer == null || answer.requestId != message.requestId)
				{
					throw new InvalidOperationException("The portal gave no answer to request " + message.requestId + " (HTTP " + (int)response.StatusCode + ").");
				}
				if (answer.status != "ok")
				{
					throw new InvalidOperationException("The portal answered: " + answer.status);
				}
				return answer;
			}
		}
	}
}
