using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using MelmeFen.Utils;
using Xunit;

namespace Priteno.Tests
{
    public class DelayerTests
    {
        // disposing the Delayer resumes a pending await instead of leaving it hanging
        [Theory]
        [InlineData(50, false)]
        [InlineData(60000, true)]
        public void AwaitResumesOnTheMessageLoopThreadAfterTheDelayOrOnDispose(int delay, bool dispose)
        {
            var resumed = false;
            var resumedEarly = true;
            var resumedOnLoopThread = false;
            var thread = new Thread(() =>
            {
                var loopThread = Thread.CurrentThread;
                using (var delayer = new Delayer())
                {
                    async void Wait()
                    {
                        await delayer.Delay(delay);
                        resumedOnLoopThread = Thread.CurrentThread == loopThread;
                        resumed = true;
                    }

                    Wait();
                    resumedEarly = resumed;
                    if (dispose)
                        delayer.Dispose();
                    var clock = Stopwatch.StartNew();
                    while (!resumed && clock.ElapsedMilliseconds < 10000)
                    {
                        Application.DoEvents();
                        Thread.Sleep(5);
                    }
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            Assert.True(thread.Join(15000));
            Assert.False(resumedEarly);
            Assert.True(resumed);
            Assert.True(resumedOnLoopThread);
        }
    }
}
