using UIAText;
using Xunit;

namespace Priteno.Tests
{
    public class PowerPointHelperTests
    {
        [Theory]
        [InlineData("one\rtwo\r", new[] { "one\r", "two" })]
        [InlineData("text box", new[] { "text box" })]
        public void DocumentSplitsIntoParagraphsAllButTheLastKeepingTheirBreak(string document, string[] expected)
        {
            Assert.Equal(expected, PowerPointHelper.DocumentToParagraphs(document));
        }

        [Theory]
        [InlineData(new[] { "one\r", "two\r" }, "one\rtwo\r")]
        [InlineData(new[] { "text box" }, "text box\r")]
        public void ParagraphsJoinIntoADocumentEndingWithABreak(string[] paragraphs, string expected)
        {
            Assert.Equal(expected, PowerPointHelper.ParagraphsToDocument(paragraphs));
        }
    }
}
