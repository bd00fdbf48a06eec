using System.Linq;
using AutomationCommon;
using IA2Text;
using Xunit;

namespace Priteno.Tests
{
    public class IA2TextOffsetMapTests
    {
        private const string Embed = "\uFFFC";

        private static FakeAccessibleText Para(string text, params FakeAccessibleText[] links) => new FakeAccessibleText(text, 0, links);

        private static FakeAccessibleText Text(string text, int role = 0) => new FakeAccessibleText(text, role);

        [Fact]
        public void EmbeddedObjectsAreFlattenedIntoTheirText()
        {
            var map = new TextOffsetMap(Para("ab" + Embed + "cd" + Embed + "ef", Text("XY"), Para("1" + Embed + "23", Text("Z"))).Paragraph());

            Assert.Equal("abXYcd1Z23ef", map.Text);
            Assert.Equal("aXYb", new TextOffsetMap(Para("a" + Embed + "b", Text("XY")).Paragraph()).Text);
        }

        [Fact]
        public void ListItemDropsItsLeadingBulletObject()
        {
            var map = new TextOffsetMap(Para(Embed + "item", Text("•")).Paragraph(isListItem: true));

            Assert.Equal("item", map.Text);
        }

        [Fact]
        public void MonacoLineLinkLosesItsPaddingNonBreakingSpaces()
        {
            const int roleSystemLink = 0x1E;
            var para = Para("a" + Embed + "bc", Text("\u00A0code\u00A0", roleSystemLink));

            var map = new TextOffsetMap(para.Paragraph(app: EditorApp.Monaco, type: EditorType.Monaco));

            Assert.Equal("acodebc", map.Text);
        }

        // "ab" + [XY] + "cd": each chunk keeps the offsets of the object it comes from
        [Theory]
        [InlineData(1, 5, "b:1-2|XY:0-2|c:3-4")]
        [InlineData(3, 4, "Y:1-2")]
        [InlineData(4, 4, "")]
        public void ChunksOfARangeAreCutFromTheObjectsItSpans(int start, int end, string expected)
        {
            var map = new TextOffsetMap(Para("ab" + Embed + "cd", Text("XY")).Paragraph());

            var chunks = map.GetTextChunks(start, end).Select(c => $"{c.Text}:{c.StartOffset}-{c.EndOffset}");

            Assert.Equal(expected, string.Join("|", chunks));
        }

        [Fact]
        public void RangeOffsetsCountTextElementsNotCodeUnits()
        {
            var map = new TextOffsetMap(Para("a\U0001F600bc").Paragraph());

            Assert.Equal("b", string.Concat(map.GetTextChunks(2, 3)));
        }

        [Fact]
        public void VSCodeParagraphOfWhitespaceAndEmptyParagraphHaveNoChunks()
        {
            var map = new TextOffsetMap(Para("  ").Paragraph(app: EditorApp.VSCode));

            Assert.Empty(map.GetTextChunks(0, 2));
            Assert.Empty(new TextOffsetMap(Para("").Paragraph()).GetTextChunks(0, 0));
        }

        // "ab" + [XY] + "cd", chunks ab(0-2), XY(0-2), cd(3-5): offsets in the first chunk's object map into the paragraph text;
        // later chunks starting at 0 (the link) are skipped but still count
        [Theory]
        [InlineData(0, 2, true, 0, 2)]
        [InlineData(3, 5, true, 4, 6)]
        [InlineData(0, 7, false, 0, -1)]
        public void CharacterOffsetsOfTheParagraphObjectMapToTextOffsets(int startOffset, int endOffset, bool found, int start, int end)
        {
            var map = new TextOffsetMap(Para("ab" + Embed + "cd", Text("XY")).Paragraph());

            Assert.Equal(found, map.TryGetCharacterOffsets(startOffset, endOffset, out var s, out var e));
            Assert.Equal((start, end), (s, e));
        }
    }
}
