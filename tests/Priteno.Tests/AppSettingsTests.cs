using System;
using System.IO;
using ZallaFen;
using Xunit;

namespace Priteno.Tests
{
    [Collection(TestDataFolder.SettingsFile)]
    public class AppSettingsTests
    {
        private readonly string Folder = TestDataFolder.Path;

        [Fact]
        public void AppSettingsSaveAndLoadRoundTrip()
        {
            var expiration = new DateTimeOffset(2030, 1, 2, 3, 4, 5, TimeSpan.Zero);
            var settings = new AppSettings();
            settings.HasShownOnboarding = true;
            settings.FocusModeExpiration = expiration;
            settings.UpdateUrl = "https://updates.example/desktop";
            settings.Save();

            var loaded = new AppSettings();

            Assert.True(File.Exists(Path.Combine(Folder, "AppSettings.json")));
            Assert.True(loaded.HasShownOnboarding);
            Assert.Equal(expiration, loaded.FocusModeExpiration);
            Assert.Equal("https://updates.example/desktop", loaded.UpdateUrl);
        }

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
