using System.Linq;
using System.Xml.Linq;
using EvleLio.Common.MainRibbonMnu;
using ManagedOffice;
using Microsoft.Office.Core;
using MiviDor;
using MiviDor.MainRibbons;
using Xunit;

namespace Priteno.Tests
{
    [Collection(TestDataFolder.SettingsFile)]
    public class MiviDorTests
    {
        // Sets the settings folder to the test run's before the ribbon first reads the settings.
        private readonly string Folder = TestDataFolder.Path;

        private static readonly XNamespace CustomUI = "http://schemas.microsoft.com/office/2009/07/customui";

        [Fact]
        public void GetCustomUIAddsTheReportButtonsToTheRibbonXml()
        {
            OfficeVersion.Initialize("16.0");
            var doc = XDocument.Parse(new WordRibbon().GetCustomUI("Microsoft.Word.Document"));
            var items = MainRibbonMenuUtil.GetDynMenuItems(BrideDor.PritenoSettings.Instance.IsEnterprise, BrideDor.PritenoSettings.Instance.ShowFinancialReport, true);
            XElement ById(string id) => doc.Descendants().Single(x => (string)x.Attribute("id") == id);

            // a group for each report group, before Others in the TelroRia tab, its buttons running the report of their tag
            var groupIds = ById("TelroRiaTab").Elements(CustomUI + "group").Select(x => (string)x.Attribute("id")).ToList();
            Assert.Equal(items.Select(x => x.group).Distinct().Concat(new[] { "Others" }), groupIds.Skip(1));
            Assert.All(items, item => Assert.Equal(new[] { item.group, item.id + ";" + item.name, "RunReportFromPwaTab" },
                new[] { (string)ById(item.id).Parent.Attribute("id"), (string)ById(item.id).Attribute("tag"), (string)ById(item.id).Attribute("onAction") }));
            Assert.Equal(items.Count, ById("RunReportMenu").Elements(CustomUI + "button").Count(x => (string)x.Attribute("onAction") == "RunReportFromHomeTab"));
            Assert.Equal("RunReportFromStoryEditMenu", (string)ById("StoryEditCritiqueButtonHome").Attribute("onAction"));
            Assert.Equal(8, doc.Root.Element(CustomUI + "contextMenus").Elements().Count());

            // every callback the XML names is one of the ribbon's public methods, with the arguments Office passes
            var callbacks = doc.Descendants().Attributes().Where(a => a.Name.LocalName == "onAction" || a.Name.LocalName.StartsWith("get")).Select(a => a.Value).Distinct();
            Assert.All(callbacks, name => Assert.NotNull(typeof(WordRibbon).GetMethod(name, new[] { typeof(IRibbonControl) })));
            Assert.NotNull(typeof(WordRibbon).GetMethod((string)doc.Root.Attribute("onLoad"), new[] { typeof(IRibbonUI) }));
        }

        [Theory]
        [InlineData("summary2n", EnumMainRibbonActions.Summary2n)]
        [InlineData("wordcloud", EnumMainRibbonActions.WordCloud)]
        [InlineData("no-such-report", EnumMainRibbonActions.NONE)]
        public void RibbonTagsNameTheirActions(string tag, EnumMainRibbonActions expected)
        {
            Assert.Equal(expected, SyneDex.MenuActionsManager.Instance.GetActionByName(tag));
        }
    }
}
