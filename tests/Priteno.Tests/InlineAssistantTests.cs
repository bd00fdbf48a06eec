using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using BrideDor.InlineAssistant;
using BrideDor.Utils;
using MelmeFen.HighlightsOverlay;
using Windows.ApplicationModel.DataTransfer;
using Xunit;

namespace Priteno.Tests
{
    public class InlineAssistantTests
    {
        [Theory]
        [InlineData("<b>Hello</b>")]
        [InlineData("Grüße, 東京 😀 <i>x</i>")]
        [InlineData("")]
        public void HtmlFormatHeaderPointsAtTheDocumentAndTheFragmentInUtf8Bytes(string fragment)
        {
            var format = HtmlFormatHelper.CreateHtmlFormat(fragment);
            var bytes = Encoding.UTF8.GetBytes(format);

            int Offset(string name) => int.Parse(Regex.Match(format, "^" + name + @":(\d{10})\r$", RegexOptions.Multiline).Groups[1].Value);
            string Slice(int start, int end) => Encoding.UTF8.GetString(bytes, start, end - start);

            Assert.StartsWith("Version:0.9\r\n", format);
            Assert.Equal(fragment, Slice(Offset("StartFragment"), Offset("EndFragment")));
            Assert.StartsWith("<html>", Slice(Offset("StartHTML"), Offset("EndHTML")));
            Assert.EndsWith("</html>", Slice(Offset("StartHTML"), Offset("EndHTML")));
            Assert.EndsWith("<!--StartFragment-->", Slice(Offset("StartHTML"), Offset("StartFragment")));
            Assert.Equal(bytes.Length, Offset("EndHTML"));
        }

        [Theory]
        [InlineData("<p>One</p><p>Two</p>", "One\r\nTwo\r\n")]
        [InlineData("a<br>b<br/>c", "a\r\nb\r\nc")]
        [InlineData("<p>a</p><p><br></p><p>b</p>", "a\r\n\r\nb\r\n")]
        [InlineData("  Hello \n\t <b>bold</b>   world ", "Hello bold world ")]
        [InlineData("<ul><li>x</li><li>y</li></ul>", "x\r\ny\r\n")]
        [InlineData("Tom &amp; Jerry &lt;3&gt;", "Tom & Jerry <3>")]
        [InlineData("<head><title>T</title></head><style>p{}</style><script>x()</script><!-- c -->text", "text")]
        [InlineData("", "")]
        [InlineData(null, "")]
        public void HtmlToTextKeepsTheShownTextWithParagraphsAndLineBreaks(string html, string expected)
        {
            Assert.Equal(expected, HtmlToText.ConvertHtml(html));
        }

        [Theory]
        [InlineData("Dear Sir,\r\nthanks", true, "Dear Sir,\r\nthanks")]
        [InlineData("<p>Hello</p><div>there<br>you</div>", true, "Hello\r\nthere\r\nyou")]
        [InlineData("<html><body><p>Hi &amp; bye</p></body></html>", true, "Hi & bye")]
        [InlineData("<p>Hello <b>there</b></p>", false, null)]
        [InlineData("<p style=\"text-align:center\">Hello</p>", false, null)]
        [InlineData("<a href=\"x\">link</a>", false, null)]
        public void TryConvertToPlainTextTakesOnlyContentWithoutFormatting(string content, bool expected, string expectedText)
        {
            Assert.Equal(expected, Manager.TryConvert(content, out var plainText));
            Assert.Equal(expectedText, plainText);
        }

        [Fact]
        public void TheFirstHandlerThatTakesTheKeyIsSelected()
        {
            var asked = new List<string>();
            var slash = new Handler("Slash", 0xBF, asked);
            var other = new Handler("Other", 0xBF, asked);
            var handlers = new IKeyboardShortcutHandler[] { new Handler("A", 0x41, asked), slash, other };

            Assert.Same(slash, KeyboardHooker.SelectHandler(handlers, 0xBF));
            Assert.Equal(new[] { "A", "Slash" }, asked);
            Assert.Null(KeyboardHooker.SelectHandler(handlers, 0x20));
            Assert.Null(KeyboardHooker.SelectHandler(new IKeyboardShortcutHandler[0], 0xBF));
        }

        private class Manager : InlineAssistantManagerBase
        {
            public static bool TryConvert(string content, out string plainText) => TryConvertToPlainText(content, out plainText);

            protected override KeyboardHookManagerBase CreateKeyboardHookManager() => throw new NotSupportedException();

            protected override void InsertContent(string searchText, string content) => throw new NotSupportedException();
        }

        private class Handler : IKeyboardShortcutHandler
        {
            private readonly int _key;
            private readonly List<string> _asked;

            public Handler(string featureName, int key, List<string> asked)
            {
                FeatureName = featureName;
                _key = key;
                _asked = asked;
            }

            public string FeatureName { get; }

            public Func<IOverlaidWindow> GetActiveWindowFunc { get; set; }

            public bool IsKeyAllowedWhenPopupOpen(int virtualKey) => true;

            public bool HandleKey(int virtualKey)
            {
                _asked.Add(FeatureName);
                return virtualKey == _key;
            }

            public void End() => OnEnd?.Invoke(this, EventArgs.Empty);

            public event EventHandler OnEnd;
        }
    }
}
