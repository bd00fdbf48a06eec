using System.IO;
using BrideDor;
using EvleLio.Settings;
using Xunit;

namespace Priteno.Tests
{
    [Collection(TestDataFolder.SettingsFile)]
    public class SettingsTests
    {
        private readonly string Folder = TestDataFolder.Path;

        [Fact]
        public void UserSettingsSaveAndLoadRoundTripThroughXml()
        {
            SettingsProvider.SaveSettings(new UserSettings { TaskPaneWordWidth = 420 });

            var loaded = SettingsProvider.LoadSettings();

            Assert.True(File.Exists(Path.Combine(Folder, "grammar.settings")));
            Assert.Equal(420, loaded.TaskPaneWordWidth);
        }

        [Fact]
        public void PritenoSettingsLoadDropsTheOldDefaultApiOverride()
        {
            File.WriteAllText(Path.Combine(Folder, "wordaddin.settings"), "{ \"ApiBasePath\": \"https://api.editorsuite.example\" }");

            var loaded = new PritenoSettings();

            Assert.Null(loaded.ApiBasePathOverride);
            Assert.Equal("https://api.editorsuite.example/", loaded.ApiBasePath);
            Assert.DoesNotContain("ApiBasePath", File.ReadAllText(Path.Combine(Folder, "wordaddin.settings")));
        }

#pragma warning disable CS0612 // NoAutoUpdate is obsolete, but still read
        [Theory]
        [InlineData(false, null, true)]
        [InlineData(false, true, false)]
        [InlineData(true, null, false)]
        [InlineData(true, false, true)]
        public void AllowAutoUpdateFollowsNoAutoUpdateAndEnterprise(bool isEnterprise, bool? noAutoUpdate, bool expected)
        {
            var settings = new PritenoSettings { IsEnterprise = isEnterprise, NoAutoUpdate = noAutoUpdate };

            Assert.Equal(expected, settings.AllowAutoUpdate);
        }
#pragma warning restore CS0612

        [Theory]
        [InlineData(false, "en/Appclick/Office", "https://site.test/en/Appclick/Office")]
        [InlineData(false, "/pricing", "https://editorsuite.example/pricing")]
        [InlineData(true, "en/Appclick/Office", "https://editorsuite.example/en/Appclick/Office")]
        public void GetPublicWebsiteUrlSendsCmsPagesAndEnterpriseToThePublicSite(bool isEnterprise, string path, string expected)
        {
            var settings = new PritenoSettings { IsEnterprise = isEnterprise, PritenoWebsitePathOverride = "https://site.test/" };

            Assert.Equal(expected, settings.GetPublicWebsiteUrl(path));
        }

        [Fact]
        public void UserSettingsFromBrokenXmlAreTheDefaults()
        {
            var settings = UserSettingsSerializer.Load("<UserSettings><TaskPaneWordWidth>wide");

            Assert.Equal(350, settings.TaskPaneWordWidth);
        }
    }
}
