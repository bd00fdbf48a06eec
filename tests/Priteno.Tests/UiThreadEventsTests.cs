using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using BrideDor.InApp;
using Xunit;
using PritenoApiFactory = WixCustomActions.PritenoApiFactory;

namespace Priteno.Tests
{
    /// <summary>
    /// The services that ask the server on timer threads raise their events on the thread that started them (the app's UI
    /// thread, whose handlers show WPF windows).
    /// </summary>
    [Collection(TestDataFolder.SettingsFile)]
    public class UiThreadEventsTests
    {
        // The settings are read from the tests' own folder.
        private readonly string Folder = TestDataFolder.Path;

        /// <summary>A thread that runs what is posted to its synchronization context, as a UI thread's dispatcher does.</summary>
        internal sealed class LoopThread : SynchronizationContext, IDisposable
        {
            private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
            private readonly Thread _thread;

            public LoopThread()
            {
                _thread = new Thread(() =>
                {
                    SetSynchronizationContext(this);
                    foreach (var action in _queue.GetConsumingEnumerable())
                    {
                        action();
                    }
                }) { IsBackground = true };
                _thread.Start();
            }

            public int ThreadId => _thread.ManagedThreadId;

            public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));

            public Task RunAsync(Action action)
            {
                var done = new TaskCompletionSource<bool>();
                Post(_ => { action(); done.SetResult(true); }, null);
                return Within(done.Task);
            }

            /// <summary>The task's result; the test fails, rather than hangs, when a broken join leaves it waiting 10 s.</summary>
            public static async Task<T> Within<T>(Task<T> task)
            {
                Assert.True(await Task.WhenAny(task, Task.Delay(TimeSpan.FromSeconds(10))) == task, "no answer within 10 s");
                return await task;
            }

            public void Dispose() => _queue.CompleteAdding();
        }

        [Fact]
        public async Task InAppMessagesAreRaisedOnTheThreadThatInitializedTheManager()
        {
            using (var ui = new LoopThread())
            using (var server = new LocalApiServer((200, "{\"Id\": \"m1\", \"Title\": \"New\"}")))
            {
                var manager = new InAppManager(() => new PritenoApiFactory(server.BaseUrl).InAppApi());
                var raisedOn = new TaskCompletionSource<int>();
                manager.RequestShowMessage += (s, e) => raisedOn.TrySetResult(Thread.CurrentThread.ManagedThreadId);
                await ui.RunAsync(() => manager.Initialize("EverywhereWindows"));

                await Task.Run(() => manager.CheckAsync());

                Assert.Equal(ui.ThreadId, await LoopThread.Within(raisedOn.Task));
            }
        }
    }
}
