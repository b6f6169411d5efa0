using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Xml.Serialization;
using SylaTo;

namespace Nexus.IntegrationWeb
{
	/// <summary>
	/// Serves the open sketch to web pages on this machine: a web service host on localhost at the
	/// configured port, whose replies carry the CORS headers and whose requests must come from a
	/// trusted site.
	/// </summary>
	sealed class WebIntegration : IEndpointBehavior, IErrorHandler, IDisposable
	{
		public const string ConfigurationFile = "WebIntegration.xml";

		private static readonly Dictionary<string, string> CorsHeaders = new Dictionary<string, string>
		{
			{ "Access-Control-Allow-Origin", "*" },
			{ "Access-Control-Allow-Methods", "GET, OPTIONS" },
			{ "Access-Control-Allow-Headers", "Content-Type, Accept" }
		};

		private readonly AppConfiguration configuration;

		private readonly WebServiceHost host;

		public WebIntegration(AppConfiguration configuration, Func<SketchDocument> document, SketchEventSink events)
		{
			this.configuration = configuration;
			host = new WebServiceHost(new IntegrationService(document, events), new Uri("http://localhost:" + configuration.PortNumber + "/"));
			ServiceEndpoint endpoint = host.AddServiceEndpoint(typeof(IntegrationService), new WebHttpBinding(), "");
			endpoint.Behaviors.Add(this);
			host.Open();
		}

		/// <summary>
		/// Reads the configuration file; a missing file gives the defaults.
		/// </summary>
		public static AppConfiguration LoadConfiguration(string path)
		{
			if (!File.Exists(path))
			{
				return new AppConfiguration();
			}
			using (Stream stream = File.OpenRead(path))
			{
				return (AppConfiguration)new XmlSerializer(typeof(AppConfiguration)).Deserialize(stream);
			}
		}

		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{
			endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new CorsMessageInspector(CorsHeaders) { TrustedOrigins = configuration.TrustedSites });
			endpointDispatcher.ChannelDispatcher.ErrorHandlers.Add(this);
		}

		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
		{
		}

		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
		}

		public void Validate(ServiceEndpoint endpoint)
		{
		}

		/// <summary>
		/// A refused request gets 403 with the reason; the service keeps running.
		/// </summary>
		public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
		{
			fault = Message.CreateMessage(version, null, error.Message);
			HttpResponseMessageProperty response = new HttpResponseMessageProperty();
			response.StatusCode = error is InvalidOperationException ? HttpStatusCode.Forbidden : HttpStatusCode.InternalServerError;
			response.StatusDescription = error.Message;
			fault.Properties[HttpResponseMessageProperty.Name] = response;
		}

		public bool HandleError(Exception error)
		{
			return true;
		}

		public void Dispose()
		{
			host.Close();
		}
	}
}
