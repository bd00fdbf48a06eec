using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.TextPositionMaps;
using MelmeFen.Utils;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace Priteno.Tests
{
    public class OfficeTextTests
    {
        private const string Text = "Hello big world\rSecond line\r";

        [Fact]
        public void DocumentPositionsMapToThePositionInTheCheckedText()
        {
            // the second paragraph starts at 4 in the checked text: the first one's "Hello big world" was checked as "abc\r"
            var doc = new FakeWordDocument(Text);
            var map = new TextPositionMap(0, Text.Length);
            map.StoreParagraphStart(0, 0, "", 0, ParagraphType.Normal, null);
            map.StoreParagraphStart(4, 16, "", 0, ParagraphType.Normal, null);

            Assert.Equal(8, map.MapDocPositionToStringPosition(20, doc.Document));
        }

        [Theory]
        [InlineData(2, 0, 2)]
        [InlineData(4, 16, 0)]
        public void TextPositionsMapToTheirParagraphAndOffset(int position, int paragraphStart, int offset)
        {
            var map = new TextPositionMap(0, Text.Length);
            map.StoreParagraphStart(0, 0, "", 0, ParagraphType.Normal, null);
            map.StoreParagraphStart(4, 16, "", 0, ParagraphType.Normal, null);

            var item = map.GetParagraphAndOffsetFromPosition(position);

            Assert.Equal((paragraphStart, offset), (item.StartOfWithinRange, item.CharactersFromStart));
        }

        [Fact]
        public void RevisionBasedMapGivesTheTextAndFormattingWithoutTheDeletion()
        {
            var inner = new TextPositionMap(0, 15);
            inner.AddFormatting(new ApiTextFormatting(10, 15, ApiTextFormatting.FormattingTypeEnum.Heading));

            var map = new RevisionBasedTextPositionMap(new TextOffsetMap("Hello big world", "Hello world"), inner);

            Assert.Equal("Hello world", map.Text);
            Assert.Equal((6, 11), (map.GetFormatting()[0].Start, map.GetFormatting()[0].End));
        }

        [Theory]
        [InlineData("e\u0301\U0001F600", 2)]
        [InlineData(null, 0)]
        public void StringBuilderWrapperCountsTextElements(string value, int expected)
        {
            var builder = new StringBuilderWrapper().Append(value);

            Assert.Equal((value ?? "", expected), (builder.ToString(), builder.LengthInTextElements));
        }

        [Theory]
        [InlineData(WdLanguageID.wdEnglishUS, ApiLanguageEnum.EnUS)]
        [InlineData(WdLanguageID.wdEnglishNewZealand, ApiLanguageEnum.En)]
        [InlineData((WdLanguageID)1031, null)]
        public void WordLanguagesMapToTheApiLanguage(WdLanguageID language, ApiLanguageEnum? expected)
        {
            Assert.Equal(expected, LanguageUtils.GetApiLanguage(language));
        }
    }
}
