using BrideDor;
using BrideDor.Spark;
using Xunit;

namespace Priteno.Tests
{
    /// <summary>
    /// Spark's switch. The managers themselves take the highlight window (PresentationFramework's Window), which Mono lacks,
    /// so they are not made here.
    /// </summary>
    [Collection(TestDataFolder.SettingsFile)]
    public class SparkTests
    {
        // Sets the settings folder to the test run\'s before the settings are first read.
        private readonly string Folder = TestDataFolder.Path;

        [Fact]
        public void SparkIsEnabledWhileSparksAreOnInTheSettings()
        {
            var settings = PritenoSettings.Instance;
            var before = settings.SparksOn;
            try
            {
                settings.SparksOn = true;
                Assert.True(SparkContinueManagerBase.IsFeatureEnabled);

                settings.SparksOn = false;
                Assert.False(SparkContinueManagerBase.IsFeatureEnabled);
            }
            finally
            {
                settings.SparksOn = before;
            }
        }
    }
}
