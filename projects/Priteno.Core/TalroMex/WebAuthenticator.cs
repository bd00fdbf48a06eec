using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using BrideDor;

namespace TalroMex
{
    /// <summary>
    /// Signs the user in through the browser: opens the website's log-in (or sign-up) page of <see cref="PritenoSettings"/>
    /// with a redirect to a listener on 127.0.0.1, at a path made new for each sign-in that the listener alone takes, and
    /// waits for the website to send the browser there with the new session (<c>?sessionId=…&amp;sessionName=…</c>).
    /// Disposing it stops the wait.
    /// </summary>
    class WebAuthenticator : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        /// <summary>Opens a URL in the browser.</summary>
        internal Action<string> OpenBrowser { get; set; } = url => Process.Start(url);

        public async Task<WebAuthenticatorResult> AuthenticateAsync(WebAuthenticatorMode mode, IProgress<WebAuthenticatorStatus> progress, CancellationToken ct)
        {
            var redirectUri = StartListener();
            var query = HttpUtility.ParseQueryString(string.Empty);
            if (!string.IsNullOrEmpty(PritenoSettings.Instance.LicenceCode))
            {
                query["licenceCode"] = PritenoSettings.Instance.LicenceCode;
            }

            query["platform"] = "win-office";
            query["redirectUri"] = redirectUri;
            var page = mode == WebAuthenticatorMode.SignUp ? "en/applogin/register" : "en/applogin/login";
            OpenBrowser(PritenoSettings.Instance.GetWebsiteUrl($"{page}?{query}"));

            using (ct.Register(() => _listener.Close()))
            {
                while (true)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = await _listener.GetContextAsync().ConfigureAwait(false);
                    }
                    catch (Exception) when (ct.IsCancellationRequested)
                    {
                        throw new OperationCanceledException(ct);
                    }

                    var sessionName = context.Request.QueryString["sessionName"];
                    var hasSession = long.TryParse(context.Request.QueryString["sessionId"], out var sessionId) && !string.IsNullOrEmpty(sessionName);
                    Answer(context, hasSession ? "You are signed in. You can close this page and go back to TelroRia." : "Waiting for sign-in.");
                    if (!hasSession)
                    {
                        continue;
                    }

                    progress?.Report(WebAuthenticatorStatus.ReceivedAuthorizationResponse);
                    progress?.Report(WebAuthenticatorStatus.SignedIn);
                    return new WebAuthenticatorResult(sessionId, sessionName);
                }
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private string StartListener()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var uri = $"http://127.0.0.1:{port}/{Guid.NewGuid():N}/";
            _listener.Prefixes.Add(uri);
            _listener.Start();
            return uri;
        }

        private static void Answer(HttpListenerContext context, string text)
        {
            var bytes = Encoding.UTF8.GetBytes($"<html><body><p>{text}</p></body></html>");
            context.Response.ContentType = "text/html; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    /// <summary>
    /// The session that the website handed out.
    /// </summary>
    class WebAuthenticatorResult
    {
        public WebAuthenticatorResult(long sessionId, string sessionName)
        {
            SessionId = sessionId;
            SessionName = sessionName;
        }

        public long SessionId { get; }

        public string SessionName { get; }
    }
}
