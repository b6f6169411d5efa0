using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

/// <summary>
/// Message inspector that rejects requests from untrusted origins and adds the configured
/// cross-origin headers to every reply.
/// </summary>
sealed class CorsMessageInspector : IDispatchMessageInspector
{
    readonly Dictionary<string, string> responseHeaders;
    string[] trustedOrigins;
    public CorsMessageInspector(Dictionary<string, string> headers)
    {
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
        HttpRequestMessageProperty httpRequestMessageProperty = (request.Properties["httpRequest"] as HttpRequestMessageProperty);
        // A null list disables the origin check, so every origin is accepted.
        if (this.TrustedOrigins != null)
        {
            string text = httpRequestMessageProperty.Headers.Get("Origin");
            if (text == null)
            {
                // A missing Origin header is compared as the literal string "null", so listing
                // "null" admits requests without one.
                text = "null";
            }
            // Origins match case-insensitively; a request from an unlisted origin throws before
            // dispatch.
            if (!Enumerable.Contains(this.TrustedOrigins, text, StringComparer.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException(text + " is not a trusted site (see Trusted Sites setting).");
            }
        }
        // Passed to BeforeSendReply as correlation state, marking a preflight request.
        bool flag = httpRequestMessageProperty.Method.Equals("OPTIONS", StringComparison.Ordinal);
        return flag;
    }

    public void BeforeSendReply(ref Message reply, object correlationState)
    {
        HttpResponseMessageProperty httpResponseMessageProperty = (reply.Properties["httpResponse"] as HttpResponseMessageProperty);
        foreach (KeyValuePair<string, string> keyValuePair in this.responseHeaders)
        {
            // Headers are added to every reply, preflight or not.
            httpResponseMessageProperty.Headers.Add(keyValuePair.Key, keyValuePair.Value);
        }
        if (correlationState is bool && (bool)correlationState)
        {
            // Preflight replies are answered with 204 and no body.
            httpResponseMessageProperty.StatusCode = HttpStatusCode.NoContent;
        }
    }
}
