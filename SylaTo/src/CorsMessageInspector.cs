/*
 * A WCF dispatch inspector that checks each request's Origin header against an optional trusted
 * list and adds a fixed set of headers to replies. AfterReceiveRequest throws for an untrusted
 * origin, otherwise returns whether the HTTP method is OPTIONS; WCF hands that value to
 * BeforeSendReply as correlationState, which then sets status 204 No Content for those preflight
 * replies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

sealed class CorsMessageInspector : IDispatchMessageInspector
{
    readonly Dictionary<string, string> responseHeaders;
    string[] trustedOrigins;
    public CorsMessageInspector(Dictionary<string, string> headers)
    {
        // A null argument becomes an empty map, so BeforeSendReply then adds no headers.
        this.responseHeaders = headers ?? new Dictionary<string, string>();
    }

    public string[] TrustedOrigins
    {
        get
        {
            return this.trustedOrigins;
        }
        set
        {
            this.trustedOrigins = value;
        }
    }

    public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
    {
        HttpRequestMessageProperty httpRequest = (request.Properties["httpRequest"] as HttpRequestMessageProperty);
        // A null list turns the origin check off, while an empty array rejects every request.
        if (this.TrustedOrigins != null)
        {
            string origin = httpRequest.Headers.Get("Origin");
            if (origin == null)
            {
                // A missing Origin is compared as the literal text "null", so only a list
                // containing "null" admits such requests.
                origin = "null";
            }
            if (!Enumerable.Contains(this.TrustedOrigins, origin, StringComparer.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException(origin + " is not a trusted site (see Trusted Sites setting).");
            }
        }
        return httpRequest.Method.Equals("OPTIONS", StringComparison.Ordinal);
    }

    public void BeforeSendReply(ref Message reply, object correlationState)
    {
        HttpResponseMessageProperty httpResponse = (reply.Properties["httpResponse"] as HttpResponseMessageProperty);
        foreach (KeyValuePair<string, string> header in this.responseHeaders)
        {
            httpResponse.Headers.Add(header.Key, header.Value);
        }
        if (correlationState is bool && (bool)correlationState)
        {
            httpResponse.StatusCode = HttpStatusCode.NoContent;
        }
    }
}
