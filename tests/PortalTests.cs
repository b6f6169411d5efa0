/*
 * Runs a portal server on a free loopback port and checks that the form's portal client uploads
 * the text library and turns a server refusal into an exception. It also checks that the message
 * factories validate their input and number requests in sequence. The client comes from the form's
 * private factory, which reads mode, URL and library path from Settings.Default, so those are set
 * before the client is built.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Nexus.Portal;
using Nexus.Properties;
using Xunit;

public class PortalTests
{
    internal static int FreePort()
    {
        // Binding to port 0 lets the system pick an unused port, which is read back and then
        // released for the server to take.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    private static PortalClient ClientOf(RibbonHostForm form)
    {
        return (PortalClient)typeof(RibbonHostForm).GetMethod("CreatePortalClient", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
    }

    [Fact]
    public void TextLibraryIsUploadedAndARefusalThrows()
    {
        int port = FreePort();
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        string library = Path.GetTempFileName();
        File.WriteAllText(library, "Kitchen\nLiving room");
        // Settings.Default is shared by every test, and this test leaves PortalMode as "none" when
        // it ends.
        Settings.Default.PortalMode = "web";
        Settings.Default.PortalUrl = "http://127.0.0.1:" + port + "/";
        Settings.Default.TextLibraryPath = library;
        using (RibbonHostForm form = new RibbonHostForm())
        {
            PortalClient client = ClientOf(form);
            using (new Portal.PortalServer(port, folder))
            {
                client.UploadTextLibrary().Wait();
                Assert.Equal("Kitchen\nLiving room", File.ReadAllText(Path.Combine(folder, Portal.PortalServer.TextLibraryFile)));
                // Wait wraps the refusal in an AggregateException, and the inner message names the
                // refused action.
                AggregateException refused = Assert.Throws<AggregateException>(() => client.Send(PortalMessage.LogOut()).Wait());
                Assert.Contains("cannot do 'log-out'", refused.InnerException.Message);
            }
            // Once the server is disposed, the same upload fails.
            Assert.Throws<AggregateException>(() => client.UploadTextLibrary().Wait());
            Settings.Default.PortalMode = "none";
            // Mode "none" makes the factory return no client.
            Assert.Null(ClientOf(form));
        }
    }

    [Fact]
    public void MessagesFollowTheirRules()
    {
        // NewSketch refuses a sketch that already has a portal header. GetLatestSketch refuses a
        // blank id and a zero second argument.
        Assert.Throws<ArgumentException>(() => PortalMessage.NewSketch(new PortalSketch { PortalHeader = "known" }));
        Assert.Equal("new-sketch", PortalMessage.NewSketch(new PortalSketch()).action);
        Assert.Throws<ArgumentNullException>(() => PortalMessage.GetLatestSketch(" ", 1));
        Assert.Throws<ArgumentOutOfRangeException>(() => PortalMessage.GetLatestSketch("a", 0));
        PortalMessage first = PortalMessage.SketchSaved("a", 0);
        PortalMessage second = PortalMessage.LogOut();
        // Each new message takes the next request id, and the JSON lists requestId, action and
        // sketchId in that order.
        Assert.Equal(first.requestId + 1, second.requestId);
        Assert.Equal("{\"requestId\":" + first.requestId + ",\"action\":\"sketch-saved\",\"sketchId\":\"a\"}", JsonConvert.SerializeObject(first));
    }
}
