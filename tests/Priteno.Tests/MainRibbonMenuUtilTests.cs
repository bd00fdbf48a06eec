using System.Linq;
using EvleLio.Common.MainRibbonMnu;
using Xunit;

namespace Priteno.Tests
{
    public class MainRibbonMenuUtilTests
    {
        [Theory]
        [InlineData(true, false, false, false, true, true)]
        [InlineData(false, false, false, true, false, false)]
        [InlineData(false, true, true, true, true, true)]
        public void GetDynMenuItemsFiltersTheReportsByAccountAndFlags(
            bool isEnterprise, bool showFinancial, bool showCritique,
            bool expectPlagiarism, bool expectFinancial, bool expectCritique)
        {
            var ids = MainRibbonMenuUtil.GetDynMenuItems(isEnterprise, showFinancial, showCritique).Select(x => x.id).ToList();

            Assert.Contains("summary2n", ids);
            Assert.Contains("grammar", ids);
            Assert.Equal(expectPlagiarism, ids.Contains("plagiarism"));
            Assert.Equal(expectFinancial, ids.Contains("financial"));
            Assert.Equal(expectCritique, ids.Contains("critique"));
        }
    }
}
