using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Priteno.Tests
{
    /// <summary>
    /// An HTTP server on 127.0.0.1 that answers each request with the next of the given answers and records what it received.
    /// </summary>
    internal sealed class LocalApiServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Queue<(int Status, string Body)> _answers;

        public LocalApiServer(params (int Status, string Body)[] answers)
        {
            _answers = new Queue<(int, string)>(answers);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            Task.Run(ServeAsync);
        }

        public string BaseUrl { get; }

        public List<(string Method, string Path, string Body, WebHeaderCollection Headers)> Requests { get; } = new List<(string, string, string, WebHeaderCollection)>();

        private async Task ServeAsync()
        {
            while (_listener.IsListening && _answers.Count > 0)
            {
                var context = await _listener.GetContextAsync().ConfigureAwait(false);
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    Requests.Add((context.Request.HttpMethod, context.Request.Url.AbsolutePath, reader.ReadToEnd(), (WebHeaderCollection)context.Request.Headers));
                }
                var (status, body) = _answers.Dequeue();
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
