using EvleLio.Common.MainRibbonMnu;
using Xunit;

namespace Priteno.Tests
{
    public class MenuActionsManagerTests
    {
        [Theory]
        [InlineData("summary2n", EnumMainRibbonActions.Summary2n)]
        [InlineData("no-such-report", EnumMainRibbonActions.NONE)]
        public void RibbonTagsNameTheirActions(string tag, EnumMainRibbonActions expected)
        {
            Assert.Equal(expected, SyneDex.MenuActionsManager.Instance.GetActionByName(tag));
        }
    }
}
