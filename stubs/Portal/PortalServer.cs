// Stand-in for the web portal server: a small HTTP server on 127.0.0.1 that takes the program's
// portal messages as JSON over POST, does the work of the actions the program sends (an uploaded
// text library is kept in its data folder) and answers with the message's requestId, its action
// and a status: "ok", or "error: ..." for a message it cannot read or an action it does not know.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Portal
{
    public sealed class PortalServer : IDisposable
    {
        public const string TextLibraryFile = "TextLibrary.txt";

        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;
        private readonly Thread thread;

        public PortalServer(int port, string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                JObject answer = Answer(body);
                byte[] data = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
                context.Response.StatusCode = ((string)answer["status"]) == "ok" ? 200 : 400;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
        }

        private JObject Answer(string body)
        {
            JObject message;
            try
            {
                message = JObject.Parse(body);
            }
            catch (JsonException e)
            {
                return new JObject { ["requestId"] = 0, ["status"] = "error: unreadable message: " + e.Message };
            }
            string action = (string)message["action"];
            JObject answer = new JObject { ["requestId"] = message["requestId"], ["action"] = action };
            if (action == "upload-text-library" && message["textLibrary"] != null)
            {
                File.WriteAllText(Path.Combine(folder, TextLibraryFile), (string)message["textLibrary"]);
                answer["status"] = "ok";
            }
            else
            {
                answer["status"] = "error: cannot do '" + action + "'";
            }
            return answer;
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// Portal.exe PORT FOLDER: serves until Enter is pressed or the process ends.
        /// </summary>
        private static void Main(string[] args)
        {
            using (new PortalServer(int.Parse(args[0]), args[1]))
            {
                Console.WriteLine("Portal stand-in on http://127.0.0.1:" + args[0] + "/, data in " + args[1]);
                if (Console.In.ReadLine() == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
        }
    }
}
