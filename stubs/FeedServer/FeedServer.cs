// Stands in for the news feed host (www.feeds-host.example/news/): serves the files of a folder over
// HTTP on 127.0.0.1, so CALSARIO_FEED_BASE_URI can point the library's feeds at it.
// `dotnet run --project stubs/FeedServer -- <folder> [port]` serves until stopped (Ctrl+C).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace FeedServer
{
    public sealed class FeedServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;

        /// <summary>The address to give as CALSARIO_FEED_BASE_URI, e.g. http://127.0.0.1:8080/.</summary>
        public string BaseUri { get; private set; }

        public FeedServer(string folder, int port = 0)
        {
            this.folder = Path.GetFullPath(folder);
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            BaseUri = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseUri);
            listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                var file = Path.GetFullPath(Path.Combine(folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/'))));
                var response = context.Response;
                if (file.StartsWith(folder) && File.Exists(file))
                {
                    var bytes = File.ReadAllBytes(file);
                    response.ContentType = "text/xml; charset=utf-8";
                    response.ContentLength64 = bytes.Length;
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                else
                    response.StatusCode = 404;
                response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: FeedServer <folder> [port]");
                return;
            }
            var server = new FeedServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 0);
            Console.WriteLine("Serving " + Path.GetFullPath(args[0]) + " at " + server.BaseUri);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
