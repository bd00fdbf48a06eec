using ZallaFen;
using Xunit;

namespace Priteno.Tests
{
    [Collection(TestDataFolder.SettingsFile)]
    public class AppSettingsTests
    {
        private readonly string Folder = TestDataFolder.Path;

        [Fact]
        public void InitializationFailureCountIsSavedAndReset()
        {
            var settings = new AppSettings();
            settings.ResetInitializationFailureCount();

            settings.IncrementInitializationFailureCount();
            settings.IncrementInitializationFailureCount();
            Assert.Equal(2, new AppSettings().InitializationFailureCount);

            settings.ResetInitializationFailureCount();
            Assert.Equal(0, new AppSettings().InitializationFailureCount);
        }
    }
}
