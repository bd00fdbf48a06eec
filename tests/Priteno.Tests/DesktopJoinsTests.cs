extern alias desktop;

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using AutomationCommon;
using BrideDor;
using BrideDor.Messages;
using BrideDor.PritenoService;
using GalaSoft.MvvmLight.Messaging;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Office;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.Utils;
using MelmeFen.ViewModels.Tags;
using TelroRia.SDK.Model;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.Accessibility;
using Xunit;

namespace Priteno.Tests
{
    /// <summary>
    /// The desktop app's joins that its code waits on: the IA2 editors' moves and scrolls, the edit the selection is on, the
    /// feature messages' thread.
    /// </summary>
    [Collection(TestDataFolder.SettingsFile)]
    public class DesktopJoinsTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        // The IA2 editor's listener hears its window's WinEvents: a scroll's end is a Scroll, a location change other than the
        // caret's a PositionChanged; another window's events are not its editor's. (Its hooks need user32: the listener is made
        // without its constructor, with only its window.)
        [Fact]
        public void TheIA2ListenerRaisesItsWindowsScrollsAndMoves()
        {
            var listener = (IA2TextEditorListener)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(IA2TextEditorListener));
            typeof(IA2TextEditorListener).GetField("_hwnd", Private).SetValue(listener, (IntPtr)42);
            var heard = new List<string>();
            listener.Scroll += (s, e) => heard.Add("scroll");
            listener.PositionChanged += (s, e) => heard.Add("moved");
            var proc = (WINEVENTPROC)typeof(IA2TextEditorListener).GetMethod("WinEventProc", Private).CreateDelegate(typeof(WINEVENTPROC), listener);

            proc(default, PInvoke.EVENT_SYSTEM_SCROLLINGEND, (HWND)(IntPtr)42, 0, 0, 0, 0);
            proc(default, PInvoke.EVENT_OBJECT_LOCATIONCHANGE, (HWND)(IntPtr)42, 0, 0, 0, 0);
            proc(default, PInvoke.EVENT_OBJECT_LOCATIONCHANGE, (HWND)(IntPtr)42, PInvoke.OBJID_CARET, 0, 0, 0);
            proc(default, PInvoke.EVENT_SYSTEM_SCROLLINGEND, (HWND)(IntPtr)7, 0, 0, 0, 0);

            Assert.Equal(new[] { "scroll", "moved" }, heard);
        }

        // The selection moving raises OnSelectionChanged (the realtime panel scrolls to the edit) with the edit whose range holds
        // the selection; off every edit, nothing.
        [Fact]
        public void ASelectionMoveNamesTheEditItIsOn()
        {
            var editor = new EditorInfo(EditorType.EditControl, EditorApp.Unknown, "Notepad", new ProcessInfo(1, "notepad", "", null));
            var vm = new desktop::BrideDor.ViewModels.AnalysisViewModel(new PritenoSettings(), new PritenoService(), null, new FakeWindow(), false, "doc", v => null,
                editor, new FakeUserSettings());
            var ranges = new[] { new RephrasePopupTests.FakeOfficeRange(), new RephrasePopupTests.FakeOfficeRange() };
            var tags = new[] { TagOn(ranges[0], 0, 3), TagOn(ranges[1], 4, 6) };
            var block = new HighlightTagCache.DocumentBlockData(new FakeBlock(0, 12));
            Array.ForEach(tags, block.AddTag);
            ((System.Collections.IDictionary)typeof(HighlightTagCache).GetField("_currentData", Private).GetValue(vm.TagCache)).Add(block.Block, block);
            var named = new List<DocTagViewModel>();
            vm.OnSelectionChanged += (s, tag) => named.Add(tag);

            vm.RaiseSelectionChanged();
            ranges[1].Selected = true;
            vm.RaiseSelectionChanged();

            Assert.Equal(new[] { tags[1] }, named);
        }

        // A feature switched by a details refresh on a pool thread is announced on the thread that started the toggles (the app's
        // UI thread, where the widget's items set WPF properties).
        [Fact]
        public async Task FeatureChangesAreSentOnTheThreadThatStartedTheToggles()
        {
            var settings = new PritenoSettings();
            var service = new AuthenticationService(settings);
            var toggles = new FeatureToggleManager(service, settings);
            var recipient = new object();
            var sentOn = new TaskCompletionSource<int>();
            Messenger.Default.Register<FeatureStateChangedMessage>(recipient, m => sentOn.TrySetResult(Thread.CurrentThread.ManagedThreadId));
            try
            {
                service.SignIn(1, "s", new AppUserDetails(Features: new List<string>()));
                using (var ui = new UiThreadEventsTests.LoopThread())
                {
                    await ui.RunAsync(toggles.Start);

                    await Task.Run(() => service.SignIn(1, "s", new AppUserDetails(Features: new List<string> { "CritiqueAI" })));

                    Assert.Equal(ui.ThreadId, await UiThreadEventsTests.LoopThread.Within(sentOn.Task));
                }
            }
            finally
            {
                Messenger.Default.Unregister(recipient);
            }
        }

        private static DocTagViewModel TagOn(IOfficeRange range, int start, int end)
        {
            var tag = DesktopAppRunTests.TagViewModel(DesktopAppRunTests.Tag("x", start, end, "grammarspelling"));
            typeof(DocTagViewModel).GetField("_range", Private).SetValue(tag, range);
            return tag;
        }

        private sealed class FakeUserSettings : IUserSettings
        {
            public ApiLanguageEnum Language => ApiLanguageEnum.EnUS;
            public event EventHandler Changed { add { } remove { } }
        }
    }
}
