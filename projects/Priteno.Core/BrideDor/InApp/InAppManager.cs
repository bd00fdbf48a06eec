using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrideDor.ExtensionMethods;
using BrideDor.PritenoService;
using CalnoVex;
using Newtonsoft.Json.Linq;
using TelroRia.SDK.Api;

namespace BrideDor.InApp
{
    /// <summary>
    /// The in-app messages of the TelroRia server: after <see cref="Initialize"/> it asks the server for the signed-in
    /// user's next message now and then, and raises <see cref="RequestShowMessage"/> for each message until one is shown
    /// (<see cref="TryShowMessageAsync"/>), on the thread that called <see cref="Initialize"/> (its handlers show WPF windows).
    /// </summary>
    public partial class InAppManager
    {
        private static readonly TimeSpan CheckInterval = TimeSpan.FromMinutes(30);
        private readonly Func<InAppApi> _api;
        private readonly HashSet<string> _shown = new HashSet<string>();
        private string _packageName;
        private Timer _timer;
        private SynchronizationContext _context;

        public InAppManager(Func<InAppApi> api)
        {
            _api = api ?? throw new ArgumentNullException(nameof(api));
        }

        public static InAppManager Current { get; } = new InAppManager(() => PwaApiFactory.InAppApi());

        /// <summary>Raised when a message should be shown, until it is.</summary>
        public event EventHandler<RequestShowMessageEventArgs> RequestShowMessage;

        /// <summary>Starts asking for the messages of the given package (e.g. "EverywhereWindows").</summary>
        public void Initialize(string packageName)
        {
            _packageName = packageName;
            _context = SynchronizationContext.Current;
            _timer ??= new Timer(_ =>
            {
                if (AuthenticationService.Current.IsSignedIn)
                {
                    _ = CheckAsync();
                }
            }, null, TimeSpan.FromMinutes(1), CheckInterval);
        }

        internal async Task CheckAsync()
        {
            try
            {
                var answer = await _api().GetNextMessageForAUserAsync(_packageName).ConfigureAwait(false);
                var message = (answer as JObject)?.ToObject<InAppMessageInfo>();
                if (message?.Id == null)
                {
                    return;
                }

                lock (_shown)
                {
                    if (_shown.Contains(message.Id))
                    {
                        return;
                    }
                }

                var args = new RequestShowMessageEventArgs(message);
                _context.PostOrRun(() => RequestShowMessage?.Invoke(this, args));
            }
            catch (Exception e)
            {
                _ = GlobalExceptionHandler.LogError(e);
            }
        }

        /// <summary>Remembers that the message was shown: it is not raised again.</summary>
        internal void MarkShown(InAppMessageInfo message)
        {
            lock (_shown)
            {
                _shown.Add(message.Id);
            }
        }
    }

    /// <summary>
    /// An in-app message as the server sends it.
    /// </summary>
    public class InAppMessageInfo
    {
        public string Id { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }

        public string ActionText { get; set; }

        public string ActionUrl { get; set; }
    }

    public class RequestShowMessageEventArgs : EventArgs
    {
        public RequestShowMessageEventArgs(InAppMessageInfo message)
        {
            Message = message;
        }

        public InAppMessageInfo Message { get; }
    }
}
