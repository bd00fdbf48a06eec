using System;
using System.Drawing;
using BrideDor;
using BrideDor.PritenoService;
using BrideDor.Rephrase;
using BrideDor.ViewModels;
using MelmeFen.Highlights;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.Realtime;
using PRITENOTextObjectModel;
using Xunit;

namespace Priteno.Tests
{
    /// <summary>
    /// The rephrase switch. Opening the popup needs a range's ITaskRunner, whose <c>Yield</c> returns
    /// System.Windows.Threading.DispatcherPriorityAwaitable, which Mono lacks, so only the refusal is checked here.
    /// </summary>
    [Collection(TestDataFolder.SettingsFile)]
    public class RephraseTests
    {
        // Sets the settings folder to the test run\'s before the settings are first read.
        private readonly string Folder = TestDataFolder.Path;

        [Fact]
        public void RephraseOffInTheSettingsOpensNoPopupAndReleasesTheSelection()
        {
            var settings = PritenoSettings.Instance;
            var before = settings.RephraseOn;
            try
            {
                settings.RephraseOn = false;
                var window = new FakeWindow();
                var vm = new TestAnalysisViewModel(window);
                var manager = new RephraseManager(window, vm, null);
                var selection = new FakeRange();

                Assert.False(manager.IsEnabled);
                manager.ShowRephrasePopupAsync(selection).GetAwaiter().GetResult();

                Assert.True(selection.Disposed);
                manager.CloseRephraseToolbar();
                manager.Dispose();
            }
            finally
            {
                settings.RephraseOn = before;
            }
        }

        private sealed class FakeRange : IRange
        {
            public bool Disposed { get; private set; }
            public IApplication Application => null;
            public IDocument Document => null;
            public int Start => 0;
            public int End => 4;
            public string Text => "Text";
            public bool IsReadOnly => false;
            public bool IsLive => false;
            public bool CanGetDistanceBetweenEndpoints => true;
            public ITaskRunner TaskRunner => null;
            public bool IsEqual(IRange other) => ReferenceEquals(this, other);
            public bool InRange(IRange other) => false;
            public int CompareEndpoints(RangeEndpoint srcEndPoint, IRange targetRange, RangeEndpoint targetEndPoint) => 0;
            public int MoveEnd(int count) => 0;
            public void Dispose() => Disposed = true;
        }
    }
}
