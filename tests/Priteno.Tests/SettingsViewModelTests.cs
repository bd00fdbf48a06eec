using System.Collections.Generic;
using BrideDor;
using BrideDor.PritenoService;
using BrideDor.ViewModels.SettingsPriteno;
using BrideDor.ViewModels.WordCloud.SettingsWordCloud;
using SyvaVo;
using Xunit;

namespace Priteno.Tests
{
    [Collection(TestDataFolder.SettingsFile)]
    public class SettingsViewModelTests
    {
        // Sets the settings folder to the test run\'s before the settings are first read.
        private readonly string Folder = TestDataFolder.Path;

        [Fact]
        public void SaveCommandWritesTheProductSettingsToTheSettingsFile()
        {
            var settings = PritenoSettings.Instance;
            var before = (settings.WritingStyle, settings.SparksOn, settings.RephraseOn);
            try
            {
                var vm = new SettingsViewModel(new PritenoService());
                vm.WritingStyle = WritingStyleShared.Academic;
                vm.SparksOn = false;
                vm.RephraseOn = false;
                vm.SaveCommand.Execute(null);

                var loaded = new PritenoSettings();
                Assert.Equal(WritingStyleShared.Academic, loaded.WritingStyle);
                Assert.False(loaded.SparksOn);
                Assert.False(loaded.RephraseOn);
            }
            finally
            {
                (settings.WritingStyle, settings.SparksOn, settings.RephraseOn) = before;
                settings.Save();
            }
        }

        [Fact]
        public void WordCloudCountsTheWordsOfTheText()
        {
            var vm = new WordCloudSettingsViewModel { GetDocText = () => "The cat saw the dog. The dog ran." };

            vm.CmdRegenerate.Execute(null);
            for (var i = 0; i < 100 && vm.IsBusy; i++)
                System.Threading.Thread.Sleep(20);

            Assert.False(vm.IsBusy);
            Assert.Equal(new KeyValuePair<string, int>("the", 3), vm.Words[0]);
            Assert.Equal(new KeyValuePair<string, int>("dog", 2), vm.Words[1]);
        }
    }
}
