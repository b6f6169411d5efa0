/*
 * Starts the form's web service on a free port with a temporary config, opens and saves a sketch,
 * and then queries it over HTTP. The checks cover the CORS headers and the preflight answer for
 * trusted origins, and the reduced answer to an untrusted origin. They also cover the area list,
 * and the event queue, which a single read empties.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Xunit;

public class WebIntegrationTests
{
    private static HttpResponseMessage Send(HttpMethod method, string url, string origin)
    {
        using (HttpClient client = new HttpClient())
        {
            HttpRequestMessage request = new HttpRequestMessage(method, url);
            if (origin != null)
            {
                request.Headers.Add("Origin", origin);
            }
            // Blocks on the send, so each request finishes before the next assertion.
            return client.SendAsync(request).Result;
        }
    }

    [Fact]
    public void ServiceAnswersTrustedOriginsWithTheOpenSketchAndItsEvents()
    {
        int port = PortalTests.FreePort();
        string config = Path.GetTempFileName();
        // The config lists the port and two trusted origins, one of them the literal text null.
        File.WriteAllText(config, "<configuration><portNumber>" + port + "</portNumber><trustedSites>http://page.test</trustedSites><trustedSites>null</trustedSites></configuration>");
        string sketch = Path.GetTempFileName();
        AreaFigureTests.Document().Save(sketch);
        using (RibbonHostForm form = new RibbonHostForm())
        using (form.StartWebIntegration(config))
        {
            form.OpenFile(sketch);
            // SaveDocument is private, so it is called through reflection to raise a Saved event.
            typeof(RibbonHostForm).GetMethod("SaveDocument", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { sketch });
            string url = "http://localhost:" + port + "/";

            HttpResponseMessage info = Send(HttpMethod.Get, url + "sketch", "http://page.test");
            Assert.Equal("{\"Units\":\"Feet\",\"PageCount\":2}", info.Content.ReadAsStringAsync().Result);
            Assert.Equal("*", info.Headers.GetValues("Access-Control-Allow-Origin").Single());
            // A preflight from a trusted origin gets 204 No Content.
            Assert.Equal(HttpStatusCode.NoContent, Send(HttpMethod.Options, url + "areas", "http://page.test").StatusCode);
            // An untrusted origin gets an answer without the sketch details.
            Assert.DoesNotContain("Units", Send(HttpMethod.Get, url + "sketch", "http://other.test").Content.ReadAsStringAsync().Result);
            Assert.Equal(2, JArray.Parse(Send(HttpMethod.Get, url + "areas", null).Content.ReadAsStringAsync().Result).Count);

            JArray events = JArray.Parse(Send(HttpMethod.Get, url + "events", "http://page.test").Content.ReadAsStringAsync().Result);
            // Opening the file closes the form's current sketch first, so the queue holds Loaded,
            // Closed, Loaded, Saved; the Saved entry carries the path.
            Assert.Equal(new[] { "Loaded", "Closed", "Loaded", "Saved" }, events.Select(e => (string)e["Event"]));
            Assert.Equal(sketch, (string)events[3]["SketchFile"]);
            // Reading the events empties the queue, so a second read returns an empty array.
            Assert.Empty(JArray.Parse(Send(HttpMethod.Get, url + "events", "http://page.test").Content.ReadAsStringAsync().Result));
        }
    }
}
