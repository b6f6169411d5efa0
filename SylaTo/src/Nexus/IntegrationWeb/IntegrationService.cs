using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;
using SylaTo;

namespace Nexus.IntegrationWeb
{
	/// <summary>
	/// The web integration's operations over the open sketch, answered as JSON.
	/// </summary>
	[ServiceContract]
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
	public sealed class IntegrationService
	{
		private readonly Func<SketchDocument> document;

		private readonly SketchEventSink events;

		internal IntegrationService(Func<SketchDocument> document, SketchEventSink events)
		{
			this.document = document;
			this.events = events;
		}

		private static Stream Json(object value)
		{
			WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
			return new MemoryStream(Encoding.UTF8.GetBytes(JsonHelper.Serialize(value)));
		}

		[OperationContract]
		[WebGet(UriTemplate = "info")]
		public Stream GetInfo()
		{
			return Json(new AppInfo { Version = Assembly.GetExecutingAssembly().GetName().Version.ToString() });
		}

		[OperationContract]
		[WebGet(UriTemplate = "sketch")]
		public Stream GetSketch()
		{
			return Json(SketchInfo.FromSketch(document()));
		}

		[OperationContract]
		[WebGet(UriTemplate = "areas")]
		public Stream GetAreas()
		{
			return Json(DefinedAreaData.FromSketch(document()));
		}

		/// <summary>
		/// The events that happened since the last call.
		/// </summary>
		[OperationContract]
		[WebGet(UriTemplate = "events")]
		public Stream GetEvents()
		{
			return Json(events.TakeAll().Select(m => new EventInfo(m)).ToArray());
		}

		/// <summary>
		/// Lets preflight requests through to the CORS inspector, which answers them.
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "OPTIONS", UriTemplate = "*")]
		public void Preflight()
		{
		}
	}
}
