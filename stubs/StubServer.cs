// Stand-in for the outside servers that the program talks to (Kuler, Facebook Graph, a version
// list): the part they share, a small HTTP server on 127.0.0.1 that hands each request to the
// stand-in's own handler.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Obrilia.Stubs
{
    public abstract class StubServer : IDisposable
    {
        private HttpListener listener = new HttpListener();

        /// <summary>
        /// Listens on the port given, or on a free one for 0
        /// </summary>
        protected StubServer(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Url = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            new Thread(serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The address to point the program's setting at, with no closing slash
        /// </summary>
        public string Url { get; private set; }

        private void serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Reply(context, 500, "text/plain", e.Message);
                }
            }
        }

        protected abstract void Handle(HttpListenerContext context);

        protected static void Reply(HttpListenerContext context, int status, string contentType, string body)
        {
            Reply(context, status, contentType, Encoding.UTF8.GetBytes(body));
        }

        protected static void Reply(HttpListenerContext context, int status, string contentType, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>
        /// A data file beside the stand-in
        /// </summary>
        protected static string[] DataLines(string file)
        {
            string path = Path.IsPathRooted(file) ? file : Path.Combine(Path.GetDirectoryName(typeof(StubServer).Assembly.Location), file);
            return Array.FindAll(File.ReadAllLines(path), line => line.Trim() != "" && !line.StartsWith("#"));
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
