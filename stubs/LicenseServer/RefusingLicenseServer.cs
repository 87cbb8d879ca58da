// Stand-in for the licence server (and the update and connectivity addresses the licence code
// probes), which is not rebuilt: a small HTTP server on 127.0.0.1 that answers every request, and
// always with a refusal. It never grants: each answer is 200 with an empty body, which the
// client reads as "no licence key found" (a failed request is what it reads as "offline", so the
// stand-in answers rather than fails). It keeps the paths it was asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LicenseServer
{
    public sealed class RefusingLicenseServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly List<string> requests = new List<string>();

        /// <summary>Listens on 127.0.0.1 at <paramref name="port"/>, or at a free port when it is 0.</summary>
        public RefusingLicenseServer(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            BaseAddress = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseAddress);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The address that the licence code's setting points at.</summary>
        public string BaseAddress { get; }

        /// <summary>The method and path of each request answered so far, oldest first.</summary>
        public IList<string> Requests { get { lock (requests) return requests.ToArray(); } }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                using (var reader = new StreamReader(context.Request.InputStream)) reader.ReadToEnd();
                lock (requests) requests.Add(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath);
                context.Response.StatusCode = 200;
                context.Response.ContentLength64 = 0;
                context.Response.Close();
            }
        }

        public void Dispose() => listener.Close();

        /// <summary>LicenseServer.exe [PORT]: serves until the process is stopped.</summary>
        public static void Main(string[] args)
        {
            using (var server = new RefusingLicenseServer(args.Length > 0 ? int.Parse(args[0]) : 0))
            {
                Console.WriteLine("Refusing licence server at " + server.BaseAddress);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
