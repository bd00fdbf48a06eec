using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrideDor;
using BrideDor.ViewModels;
using MelmeFen.Realtime.Scores;
using Xunit;

namespace Priteno.Tests
{
    [Collection(TestDataFolder.SettingsFile)]
    public class ToneGoalTests : IDisposable
    {
        private const string Tones = "{\"MainTones\": [{\"StatTypeString\": \"ToneAnger\", \"Value\": 0.9}]}";

        // Sets the settings folder to the test run's before the settings are first read.
        private readonly string Folder = TestDataFolder.Path;

        private readonly string _apiOverride = PritenoSettings.Instance.ApiBasePathOverride;
        private readonly SyvaVo.PRITENOProduct _product = MelmeFen.PritenoConfig.Product;

        public void Dispose()
        {
            PritenoSettings.Instance.ApiBasePathOverride = _apiOverride;
            MelmeFen.PritenoConfig.Product = _product;
        }

        [Fact]
        public async Task TheToneGoalIsFilledFromTheMainTonesOfTheParagraphsStatistics()
        {
            // Four answers alike: a view model of an earlier test may still ask while the product is Outlook.
            using (var server = new LocalApiServer((200, Tones), (200, Tones), (200, Tones), (200, Tones)))
            {
                PritenoSettings.Instance.ApiBasePathOverride = server.BaseUrl;
                MelmeFen.PritenoConfig.Product = SyvaVo.PRITENOProduct.Outlook;
                var vm = new TestAnalysisViewModel(new FakeWindow());
                var tone = vm.GoalsVM.ToneGoal;

                // In Outlook, a change of the tag cache's statistics (here: cleared) asks for the tones; Check reads them by statistic name.
                vm.TagCache.Clear();
                for (var i = 0; i < 500 && (tone.Tones.Count == 0 || tone.IsCalculating); i++)
                    await Task.Delay(20);
                Assert.Equal("ToneAnger", Assert.Single(tone.Tones).Name);

                // The paragraphs' statistics go to the API; a goal is calculating until its answer's tones are set.
                var goal = new ToneGoalViewModel();
                var stats = new ApiTextStats(null, new List<List<ApiTextStat>> { new List<ApiTextStat> { new ApiTextStat("ToneJoy", new[] { 0.4 }, null) } });
                var changes = new List<string>();
                goal.PropertyChanged += (s, e) => changes.Add(e.PropertyName + ": " + goal.IsCalculating);
                await goal.UpdateAsync(stats);
                Assert.Equal(new[] { "IsCalculating: True", "Tones: True", "IsCalculating: False" }, changes);
                Assert.Equal("ToneAnger", Assert.Single(goal.Tones).Name);
                Assert.Contains(server.Requests.ToArray(), r => r.Body.Contains("\"ParagraphsStats\":[{\"Stats\":[{\"StatType\":\"ToneJoy\",\"Values\":[0.4]"));
            }
        }
    }
}
