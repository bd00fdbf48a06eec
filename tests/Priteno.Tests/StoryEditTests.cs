using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using BrideDor;
using BrideDor.StoryEdit;
using Xunit;

namespace Priteno.Tests
{
    [Collection(TestDataFolder.SettingsFile)]
    public class StoryEditTests : IDisposable
    {
        private readonly string _apiOverride = PritenoSettings.Instance.ApiBasePathOverride;

        public void Dispose() => PritenoSettings.Instance.ApiBasePathOverride = _apiOverride;

        [Fact]
        public void ATextOfMoreThan4000WordsIsTooLongForACritique()
        {
            var chapter = string.Join(" ", Enumerable.Repeat("word", 4000));

            Assert.False(StoryEditHelper.IsTooLongForCritique(chapter));
            Assert.True(StoryEditHelper.IsTooLongForCritique(chapter + "\nmore"));
            Assert.False(StoryEditHelper.IsTooLongForCritique(null));
        }

        [Fact]
        public void TheLauncherForALongTextIsDismissedWithTheUsersChoice()
        {
            var vm = new CritiqueLauncherViewModel(CritiqueLauncherMode.ContentTooLong);
            CritiqueLauncherResult? dismissedWith = null;
            vm.Dismissed += (s, e) => dismissedWith = ((CritiqueLauncherViewModel)s).Result;

            Assert.False(new CritiqueLauncherViewModel(CritiqueLauncherMode.NoText).RunAnywayCommand.CanExecute(null));
            vm.RunManuscriptAnalysisCommand.Execute(null);

            Assert.Equal(CritiqueLauncherResult.RunManuscriptAnalysis, dismissedWith);
        }

        [Fact]
        public async Task TheLoaderDocksAStoredReportAndFillsItFromTheReportHistory()
        {
            using (var server = new LocalApiServer((200, "{\"Html\": \"<p>Your chapter</p>\", \"TOC\": \"<ul/>\"}"), (200, "{}")))
            {
                PritenoSettings.Instance.ApiBasePathOverride = server.BaseUrl;
                // Mono cannot bind the loader's constructors beside the one that takes WPF's Window; both are empty.
                var loader = (ReportHistoryItemLoader)FormatterServices.GetUninitializedObject(typeof(ReportHistoryItemLoader));
                var docked = 0;
                var busyWhenDocked = false;
                var back = 0;
                loader.ReportDocked += (s, e) => { docked++; busyWhenDocked = loader.Report.IsBusy; };
                loader.BackRequested += (s, e) => back++;

                var load = loader.LoadReportAsync(new ReportHistoryItemInfo("b1", "Critique"));
                await load;

                Assert.Equal(1, docked);
                Assert.True(busyWhenDocked);

                Assert.False(loader.Report.IsBusy);
                Assert.False(loader.Report.HasError);
                Assert.Equal("<p>Your chapter</p>", loader.Report.Html);
                Assert.Equal("<ul/>", loader.Report.Toc);
                Assert.Equal("POST /api/ReportHistory/Report", server.Requests[0].Method + " " + server.Requests[0].Path);
                Assert.Equal("{\"BlobName\":\"b1\"}", server.Requests[0].Body);

                await loader.LoadReportAsync(new ReportHistoryItemInfo("b2", "Critique"));
                Assert.True(loader.Report.HasError);
                Assert.Null(loader.Report.Html);

                loader.Report.BackCommand.Execute(null);
                Assert.Equal(1, back);
            }
        }
    }
}
