using BrideDor.ViewModels.SummaryReport;
using Xunit;

namespace Priteno.Tests
{
    public class SummaryReportViewModelTests
    {
        [Fact]
        public void ARunIsBusyUntilTheReportIsLoaded()
        {
            var vm = new SummaryReportViewModel(SummaryReportKind.BetaReader) { HasError = true };

            vm.SetBusy();
            Assert.True(vm.IsBusy);
            Assert.False(vm.HasError);

            vm.LoadReportData("<p>ok</p>");
            Assert.False(vm.IsBusy);
            Assert.Equal("<p>ok</p>", vm.Html);
            Assert.Equal("critique", vm.ReportId);
            Assert.Equal(SummaryReportKind.Summary, SummaryReportKind.SumaryView);
        }
    }
}
