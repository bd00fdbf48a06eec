using System.Collections.Concurrent;
using System.Threading;
using MelmeFen.Utils;
using Xunit;

namespace Priteno.Tests
{
    public class DebouncerTests
    {
        [Theory]
        [InlineData(false, new object[] { 3 })]
        [InlineData(true, new object[0])]
        public void OnlyTheLastCallRunsOnceAfterTheIntervalUnlessDisposed(bool dispose, object[] expected)
        {
            var calls = new ConcurrentQueue<object>();
            var fired = new ManualResetEventSlim();
            var debouncer = new Debouncer();

            for (var i = 1; i <= 3; i++)
                debouncer.Debounce(100, p => { calls.Enqueue(p); fired.Set(); }, i);
            if (dispose)
                debouncer.Dispose();

            fired.Wait(dispose ? 300 : 5000);
            Thread.Sleep(200);

            Assert.Equal(expected, calls);
            debouncer.Dispose();
        }
    }
}
