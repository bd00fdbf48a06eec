using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using AutomationCommon;
using BrideDor.PritenoService;
using IA2Text;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Realtime;
using MelmeFen.ViewModels.Tags;
using TelroRia.SDK.Model;
using Xunit;
using ZallaFen;

namespace Priteno.Tests
{
    /// <summary>The desktop app beneath its screens: the application made for an IA2 editor, and a disabled rule's tags leaving the caches.</summary>
    [Collection(TestDataFolder.SettingsFile)]
    public class DesktopAppRunTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void AnIA2EditorsApplicationIsMadeForItsFramework()
        {
            var element = new Accessible2Info(new FakeAccessibleText("", 0x0F) { Attributes = "tag:body;" }.Accessible);
            typeof(Accessible2Info).GetField("_framework", Private).SetValue(element, IA2Framework.Gecko);
            var editorInfo = EditorInfoHelper.GetEditorInfo(element, null, new ProcessInfo(1, "thunderbird", "", null));

            var info = EditorInfoHelper.GetIA2ApplicationEditorInfo(element, editorInfo);

            Assert.Equal((EditorType.Gecko, EditorApp.Thunderbird, HtmlEditorType.Default), (info.Type, info.App, info.HtmlEditorType.Value));
            Assert.True(info.IsEmail());
        }

        // A tag's "disable rule" reaches its parent, the view model that owns the tag cache: the rule's tags on the same text go from
        // the cache and from the checker's cache, so a re-check of the paragraph does not bring them back; other tags stay.
        [Fact]
        public async Task DisablingARuleDropsItsTagsFromTheTagCacheAndTheCheckersCache()
        {
            const string text = "Fix teh typo. Teh end.";
            AuthenticationService.Current.SignIn(42, "abc", new AppUserDetails(Id: 7));
            try
            {
                var vm = new TestAnalysisViewModel(new FakeWindow());
                Assert.True(await vm.StartRealtimeChecking(new FakeWrapper()));
                var spelling = new[] { Tag("teh", 4, 6, "grammarspelling"), Tag("Teh", 14, 16, "grammarspelling") };
                var style = Tag("typo", 8, 11, "style");
                var checker = typeof(BrideDor.ViewModels.AnalysisViewModelBase).GetField("_checker", Private).GetValue(vm);
                var checkerCache = typeof(RealtimeGrammarChecker).GetField("_cache", Private).GetValue(checker);
                checkerCache.GetType().GetMethod("Set").Invoke(checkerCache, new object[] { text, TagType.Light, new TagResult(spelling.Append(style).ToList(), null) });
                var tags = spelling.Append(style).Select(TagViewModel).ToArray();
                var block = new HighlightTagCache.DocumentBlockData(new FakeBlock(0, text.Length));
                foreach (var tag in tags)
                    block.AddTag(tag);
                ((System.Collections.IDictionary)typeof(HighlightTagCache).GetField("_currentData", Private).GetValue(vm.TagCache)).Add(block.Block, block);

                ((IDocTagParent)vm).DisableRule(tags[0], moveNext: false, confirm: false, popupOpen: false);

                Assert.Equal(new[] { "typo" }, vm.TagCache.GetCurrentRanges().Select(x => x.Text));
                var cached = (TagResult)checkerCache.GetType().GetMethod("Get").Invoke(checkerCache, new object[] { text, TagType.Light });
                Assert.Equal(new[] { "typo" }, cached.Tags.Select(x => x.Text));
            }
            finally
            {
                AuthenticationService.Current.SignOut();
            }
        }

        internal static IExtendedDocTag Tag(string text, int start, int end, string category) =>
            new ExtendedDocTag(text, start, end, "grammar", null, category, null, null, new List<string>(), "1", Guid.NewGuid().ToString(),
                false, null, null, null, null, null, null, false, null, PremiumDocTagState.NoPremium, null, false);

        // DocTagViewModel's constructor raises PropertyChanged through TaskRunner, which Mono cannot load (it names WindowsBase's
        // DispatcherPriorityAwaitable): the tag is made without it, with only its tag.
        internal static DocTagViewModel TagViewModel(IExtendedDocTag tag)
        {
            var viewModel = (DocTagViewModel)FormatterServices.GetUninitializedObject(typeof(DocTagViewModel));
            viewModel.Tag = tag;
            return viewModel;
        }
    }
}
