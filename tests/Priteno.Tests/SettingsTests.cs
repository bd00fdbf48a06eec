using System;
using System.IO;
using BrideDor;
using EvleLio.Settings;
using SyvaVo;
using Xunit;

namespace Priteno.Tests
{
    [Collection(TestDataFolder.SettingsFile)]
    public class SettingsTests
    {
        private readonly string Folder = TestDataFolder.Path;

        [Fact]
        public void PritenoSettingsSaveAndLoadRoundTrip()
        {
            var settings = new PritenoSettings
            {
                SessionId = 42,
                SessionName = "session",
                LicenceCode = "AB CD EF",
                WritingStyle = WritingStyleShared.Academic,
                ShowCorrectionPopup = false,
                IsEnterprise = true,
            };
            settings.Save();

            var loaded = new PritenoSettings();

            Assert.True(File.Exists(Path.Combine(Folder, "wordaddin.settings")));
            Assert.Equal(42, loaded.SessionId);
            Assert.Equal("session", loaded.SessionName);
            Assert.Equal("ABCDEF", loaded.LicenceCode);
            Assert.Equal(WritingStyleShared.Academic, loaded.WritingStyle);
            Assert.False(loaded.ShowCorrectionPopup);
            Assert.True(loaded.IsEnterprise);
            Assert.True(loaded.IsSessionSet());
        }

        [Fact]
        public void UserSettingsSaveAndLoadRoundTripThroughXml()
        {
            var time = new DateTime(2026, 1, 2, 3, 4, 5);
            SettingsProvider.SaveSettings(new UserSettings { TaskPaneWordWidth = 420, UpdateURL = "https://updates.test/feed", LastMetricsPostTime = time });

            var loaded = SettingsProvider.LoadSettings();

            Assert.True(File.Exists(Path.Combine(Folder, "grammar.settings")));
            Assert.Equal(420, loaded.TaskPaneWordWidth);
            Assert.Equal(350, loaded.TaskPaneOutlookWidth);
            Assert.Equal("https://updates.test/feed", loaded.OverrideUpdateUrl);
            Assert.Equal(time, loaded.LastMetricsPostTime);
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

        [Theory]
        [InlineData(null, "https://cdn.addin-updates.example/officeaddon/releasev3.2")]
        [InlineData("https://cdn.addin-updates.example/officeaddon/beta", "https://cdn.addin-updates.example/officeaddon/releasev3.2")]
        [InlineData("https://updates.test/feed", "https://updates.test/feed")]
        public void OverrideUpdateUrlIgnoresTheOldDefaultFeeds(string updateUrl, string expected)
        {
            Assert.Equal(expected, new UserSettings { UpdateURL = updateUrl }.OverrideUpdateUrl);
        }

        [Fact]
        public void UserSettingsFromBrokenXmlAreTheDefaults()
        {
            var settings = UserSettingsSerializer.Load("<UserSettings><TaskPaneWordWidth>wide");

            Assert.Equal(350, settings.TaskPaneWordWidth);
            Assert.Null(settings.UpdateURL);
        }
    }
}
