using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using BrideDor;
using BrideDor.Messages;
using BrideDor.PritenoService;
using GalaSoft.MvvmLight.Messaging;
using TelroRia.SDK.Model;
using Xunit;

namespace Priteno.Tests
{
    [Collection(TestDataFolder.SettingsFile)]
    public class AuthenticationServiceTests : IDisposable
    {
        private readonly string _folder = TestDataFolder.Path;
        private readonly string _apiOverride = PritenoSettings.Instance.ApiBasePathOverride;

        public void Dispose()
        {
            PritenoSettings.Instance.ApiBasePathOverride = _apiOverride;
            new PritenoSettings { SessionId = null, SessionName = null }.Save();
        }

        [Fact]
        public void SignInStoresTheSessionAndSignOutClearsIt()
        {
            using (var server = new LocalApiServer((200, "{\"Id\": 7, \"IsPremium\": false, \"Features\": [\"SnippetInlineAssistant\"]}")))
            {
                PritenoSettings.Instance.ApiBasePathOverride = server.BaseUrl;
                var service = new AuthenticationService(new PritenoSettings());
                var events = new List<string>();
                service.SignedIn += (s, e) => events.Add("in " + e.UserDetails.Id);
                service.SignedOut += (s, e) => events.Add("out");

                service.SignIn(42, "abc", new AppUserDetails(Id: 7));

                Assert.True(service.IsSignedIn);
                var saved = new PritenoSettings();
                Assert.Equal(42, saved.SessionId);
                Assert.Equal("abc", saved.SessionName);

                // A new start takes the saved session and fetches its user through AuthApi, in a signed request.
                var restarted = new AuthenticationService(new PritenoSettings());
                Assert.True(restarted.IsSignedIn);
                Assert.Equal(7, restarted.User.Details.Id);
                Assert.False(restarted.User.IsPremium);
                Assert.True(restarted.User.HasFeature("SnippetInlineAssistant"));
                var request = Assert.Single(server.Requests);
                Assert.Equal("/api/Auth/UserDetails", request.Path);
                Assert.Contains("\"SessionId\":42", request.Body);
                Assert.Equal("hQiM9wAKMpylTsGD4eA10xHVGiCXEDpkUHEKguzxNg4=", request.Headers["X-SIG"]);

                service.SignOut();

                Assert.False(service.IsSignedIn);
                Assert.Null(service.User.Details);
                Assert.False(new PritenoSettings().IsSessionSet());
                Assert.Equal(new[] { "in 7", "out" }, events);
            }
        }

        [Fact]
        public async Task TheBrowserSignInTakesOnlyTheSessionSentToItsOwnRedirect()
        {
            using (var authenticator = new TalroMex.WebAuthenticator())
            using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10)))
            using (var browser = new WebClient())
            {
                string page = null;
                authenticator.OpenBrowser = url => page = url;
                var signIn = authenticator.AuthenticateAsync(TalroMex.WebAuthenticatorMode.LogIn, null, cts.Token);
                var redirect = new Uri(HttpUtility.ParseQueryString(new Uri(page).Query)["redirectUri"]);

                // Another page that calls the listener's port with a session of its own is not taken.
                Assert.ThrowsAny<WebException>(() => browser.DownloadString($"http://127.0.0.1:{redirect.Port}/?sessionId=1&sessionName=other"));
                browser.DownloadString(redirect + "?sessionId=42&sessionName=abc");

                var result = await signIn;
                Assert.Equal((42L, "abc"), (result.SessionId, result.SessionName));
            }
        }

        [Fact]
        public void A401InvalidatesTheSession()
        {
            using (var server = new LocalApiServer((401, "{\"message\": \"session expired\"}")))
            {
                PritenoSettings.Instance.ApiBasePathOverride = server.BaseUrl;
                new PritenoSettings { SessionId = 5, SessionName = "old" }.Save();
                var service = new AuthenticationService(new PritenoSettings());

                // The login request then goes to the UI thread through TaskRunner, which Mono cannot load (TypeLoadException here).
                Record.Exception(() => service.User.Details);

                Assert.True(service.Session.IsInvalid);
                Assert.False(service.IsSignedIn);
            }
        }

        [Fact]
        public void FeatureToggleManagerAnswersFromTheTogglesItLoaded()
        {
            var settings = new PritenoSettings { FeatureOverrides = new Dictionary<string, bool?> { ["DevFeaturesWip"] = true } };
            var service = new AuthenticationService(settings);
            var toggles = new FeatureToggleManager(service, settings);
            var recipient = new object();
            var changed = new List<string>();
            Messenger.Default.Register<FeatureStateChangedMessage>(recipient, m => changed.Add(m.FeatureName));
            try
            {
                service.SignIn(1, "s", new AppUserDetails(Features: new List<string> { "CritiqueAI" }));
                Assert.False(toggles.IsFeatureEnabled("CritiqueAI"));

                // Started where no synchronization context runs: the messages are sent at once.
                SynchronizationContext.SetSynchronizationContext(null);
                toggles.Start();

                Assert.True(toggles.IsFeatureEnabled("CritiqueAI"));
                Assert.False(toggles.IsFeatureEnabled("StoryEditingProduction"));
                Assert.True(toggles.IsFeatureEnabled("DevFeaturesWip"));

                service.SignIn(1, "s", new AppUserDetails(Features: new List<string> { "StoryEditingProduction" }));

                Assert.False(toggles.IsFeatureEnabled("CritiqueAI"));
                Assert.True(toggles.IsFeatureEnabled("StoryEditingProduction"));
                Assert.Equal(new[] { "CritiqueAI", "CritiqueAI", "StoryEditingProduction" }, changed);
            }
            finally
            {
                Messenger.Default.Unregister(recipient);
            }
        }
    }
}
