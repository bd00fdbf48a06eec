using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrideDor;
using BrideDor.InlineAssistant;
using BrideDor.Utils;
using Newtonsoft.Json.Linq;
using Xunit;
using PritenoApiFactory = WixCustomActions.PritenoApiFactory;

namespace Priteno.Tests
{
    [Collection(TestDataFolder.SettingsFile)]
    public class InlineAssistantTests : IDisposable
    {
        private const int Slash = 0xBF, Enter = 0x0D, Back = 0x08, Escape = 0x1B, Space = 0x20, Down = 0x28;

        private readonly string _apiOverride = PritenoSettings.Instance.ApiBasePathOverride;

        public void Dispose()
        {
            PritenoSettings.Instance.ApiBasePathOverride = _apiOverride;
        }

        [Theory]
        [InlineData("<p>a</p><p><br></p><p>b</p>", "a\r\n\r\nb\r\n")]
        [InlineData("  Hello \n\t <b>bold</b>   world ", "Hello bold world ")]
        [InlineData("Tom &amp; Jerry &lt;3&gt;", "Tom & Jerry <3>")]
        [InlineData("<head><title>T</title></head><style>p{}</style><script>x()</script><!-- c -->text", "text")]
        [InlineData(null, "")]
        public void HtmlToTextKeepsTheShownTextWithParagraphsAndLineBreaks(string html, string expected)
        {
            Assert.Equal(expected, HtmlToText.ConvertHtml(html));
        }

        [Theory]
        [InlineData("Dear Sir,\r\nthanks", true, "Dear Sir,\r\nthanks")]
        [InlineData("<p>Hello</p><div>there<br>you</div>", true, "Hello\r\nthere\r\nyou")]
        [InlineData("<p>Hello <b>there</b></p>", false, null)]
        [InlineData("<p style=\"text-align:center\">Hello</p>", false, null)]
        public void TryConvertToPlainTextTakesOnlyContentWithoutFormatting(string content, bool expected, string expectedText)
        {
            Assert.Equal(expected, Manager.TryConvert(content, out var plainText));
            Assert.Equal(expectedText, plainText);
        }

        [Fact]
        public void TheSnippetHandlerStartsAtTheStartCharacterAndInsertsTheSnippetChosenFromThoseMatchingWhatFollows()
        {
            const string snippets = "[{\"Name\": \"sig\", \"Content\": \"Best, Ann\"}, {\"Name\": \"Signoff\", \"Content\": \"<b>Bye</b>\"}, {\"Name\": \"addr\", \"Content\": \"1 Main St\"}]";
            using (var server = new LocalApiServer((200, snippets)))
            {
                var inserted = new List<string>();
                var handler = CreateHandler(server, inserted);
                var ended = 0;
                handler.OnEnd += (s, e) => ended++;

                Assert.Null(KeyboardHooker.SelectHandler(new[] { handler }, 'A'));
                Assert.Same(handler, KeyboardHooker.SelectHandler(new[] { handler }, Slash));
                Assert.True(handler.ViewModel.IsOpen);
                Assert.True(SpinWait.SpinUntil(() => handler.ViewModel.Snippets.Count == 3, 5000));
                Assert.Equal("/api/SnippetFolder/Items", Assert.Single(server.Requests).Path);

                foreach (var key in "SIG")
                {
                    Assert.True(handler.IsKeyAllowedWhenPopupOpen(key));
                    Assert.False(handler.HandleKey(key)); // the editor types it
                }
                Assert.Equal(new[] { "sig", "Signoff" }, handler.ViewModel.Snippets.Select(s => s.Name));
                Assert.Equal("sig", handler.ViewModel.SelectedSnippet.Name);

                Assert.True(handler.HandleKey(Down));
                Assert.Equal("Signoff", handler.ViewModel.SelectedSnippet.Name);
                Assert.True(handler.HandleKey(Enter)); // kept from the editor

                Assert.Equal(new[] { "/sig", "<b>Bye</b>" }, inserted);
                Assert.False(handler.ViewModel.IsOpen);
                Assert.Equal(1, ended);
            }
        }

        [Fact]
        public void TheSnippetHandlerEndsOnKeysItDoesNotAllowOnDeletingTheStartCharacterAndOnEnterWithoutAMatch()
        {
            using (var server = new LocalApiServer((200, "[]"), (200, "[]")))
            {
                var inserted = new List<string>();
                var handler = CreateHandler(server, inserted);
                var ended = 0;
                handler.OnEnd += (s, e) => ended++;

                Assert.False(handler.IsKeyAllowedWhenPopupOpen(Escape));
                Assert.False(handler.IsKeyAllowedWhenPopupOpen(Space));

                Assert.True(handler.HandleKey(Slash));
                Assert.False(handler.HandleKey('X'));
                Assert.False(handler.HandleKey(Back));
                Assert.False(handler.HandleKey(Back)); // the start character goes
                Assert.Equal(1, ended);
                Assert.False(handler.HandleKey('X'));

                Assert.True(handler.HandleKey(Slash));
                Assert.False(handler.HandleKey(Enter));
                Assert.Equal(2, ended);
                Assert.Empty(inserted);
            }
        }

        [Fact]
        public async Task CreateSnippetPostsTheSelectedTextAsASnippetNamedByItsFirstWord()
        {
            using (var server = new LocalApiServer((200, "[]")))
            {
                PritenoSettings.Instance.ApiBasePathOverride = server.BaseUrl;

                await new Manager { SelectedText = " Kind regards,\r\nAnn\r" }.CreateSnippetFromSelectionAsync();

                var request = Assert.Single(server.Requests);
                Assert.Equal(("POST", "/api/SnippetFolder/Items"), (request.Method, request.Path));
                var snippet = Assert.Single(JArray.Parse(request.Body));
                Assert.Equal("Kind", (string)snippet["Name"]);
                Assert.Equal("Kind regards,\r\nAnn", (string)snippet["Content"]);
            }
        }

        private static SnippetShortcutHandler CreateHandler(LocalApiServer server, List<string> inserted)
        {
            // The US layout's keys: the slash, letters (lower case) and digits; others type nothing here.
            string KeyText(int key) => key == Slash ? "/" : char.IsLetterOrDigit((char)key) && key < 0x80 ? ((char)key).ToString().ToLowerInvariant() : null;

            return new SnippetShortcutHandler("/", KeyText, () => new PritenoApiFactory(server.BaseUrl).SnippetFolderApi(),
                (searchText, content) => inserted.AddRange(new[] { searchText, content }), action => action());
        }

        private class Manager : InlineAssistantManagerBase
        {
            public string SelectedText { get; set; }

            public static bool TryConvert(string content, out string plainText) => TryConvertToPlainText(content, out plainText);

            protected override Task<string> GetSelectedTextAsync() => Task.FromResult(SelectedText);

            protected override KeyboardHookManagerBase CreateKeyboardHookManager() => throw new NotSupportedException();

            protected override void InsertContent(string searchText, string content) => throw new NotSupportedException();
        }
    }
}
