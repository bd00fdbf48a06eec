using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using AutomationCommon;
using IA2Text;
using UIAText;
using UIAutomationClient;
using Xunit;
using ZallaFen;
using ZallaFen.Settings;
using ZallaFen.Widget;

namespace Priteno.Tests
{
    /// <summary>
    /// The desktop app's rules beneath its screens: blocked apps (per-app settings), the widget's snapping,
    /// which apps are ignored, and what kind of editor a focused element is.
    /// </summary>
    [Collection(TestDataFolder.SettingsFile)]
    public class DesktopRulesTests
    {
        private readonly string Folder = TestDataFolder.Path;
        private readonly BlockedAppsManager _blocked = BlockedAppsManager.Instance;

        private static ProcessInfo App(string name, string appUserModelId = null, string image = "") =>
            new ProcessInfo(1, name, image, appUserModelId);

        // Each test blocks apps of its own, named apart from the other tests' (the per-app settings are one instance).
        private static string Unique(string name) => name + Guid.NewGuid().ToString("N").Substring(0, 6);

        // A block lasts its duration (without one, for ever) until the app is unblocked; an expired block is dropped at the next save.
        [Theory]
        [InlineData(3600000, false)]
        [InlineData(null, false)]
        [InlineData(100, true)]
        public void ABlockedAppIsBlockedForItsDurationOrUntilItIsUnblocked(int? milliseconds, bool expired)
        {
            var app = App(Unique("Scrivener"));
            var settingsFile = Path.Combine(Folder, "PerAppSettings.json");

            _blocked.BlockApp(app, milliseconds.HasValue ? TimeSpan.FromMilliseconds(milliseconds.Value) : (TimeSpan?)null);
            Assert.Contains(app.FileName, File.ReadAllText(settingsFile));
            Thread.Sleep(200);

            Assert.Equal(!expired, _blocked.IsAppBlocked(app));
            Assert.Equal(!expired, _blocked.GetAllBlockedApps().Any(b => b.AppName == app.Name));
            PerAppSettings.Instance.Save();
            Assert.Equal(expired, PerAppSettings.Instance.Get(app) == null);

            _blocked.UnblockApp(app, out var wasTemporarilyBlocked);

            Assert.Equal(milliseconds.HasValue && !expired, wasTemporarilyBlocked);
            Assert.False(_blocked.IsAppBlocked(app));
            Assert.DoesNotContain(app.FileName, File.ReadAllText(settingsFile));
        }

        [Fact]
        public void APackagedAppIsBlockedByItsAppUserModelIdNotByItsExecutable()
        {
            var exe = Unique("HxOutlook");
            var mail = App(exe, "microsoft.windowscommunicationsapps_8wekyb3d8bbwe!microsoft.windowslive.mail");
            var calendar = App(exe, "microsoft.windowscommunicationsapps_8wekyb3d8bbwe!microsoft.windowslive.calendar");

            _blocked.BlockApp(mail, TimeSpan.FromHours(1));
            try
            {
                Assert.True(_blocked.IsAppBlocked(App(exe, mail.AppUserModelId.ToUpperInvariant())));
                Assert.False(_blocked.IsAppBlocked(calendar));
                Assert.False(_blocked.IsAppBlocked(App(exe)));
            }
            finally
            {
                _blocked.UnblockApp(mail, out _);
            }
        }

        [Fact]
        public void TheUpgraderMovesTheOldBlockedAppsIntoThePerAppSettings()
        {
            var slack = App(Unique("slack"));
            var notion = App(Unique("notion"));
            var until = DateTimeOffset.Now.AddHours(2);
            var settings = new AppSettings
            {
                BlockedApps = new List<BlockedApp>
                {
                    new BlockedApp { ExecutableName = "C:/Program Files/Slack/" + slack.FileName, Name = "Slack" },
                    new BlockedApp { ExecutableName = slack.FileName.ToUpperInvariant(), Name = "Slack", BlockUntil = until },
                    new BlockedApp { ExecutableName = notion.FileName, Name = "Notion" },
                },
            };
            settings.Save();

            new SettingsUpgrader(settings, PerAppSettings.Instance).Upgrade();
            try
            {
                // The path is dropped, the same executable is kept once (the last entry), and no end date is for ever.
                Assert.Equal(until, PerAppSettings.Instance.Get(slack).BlockUntil);
                Assert.Equal(DateTimeOffset.MaxValue, PerAppSettings.Instance.Get(notion).BlockUntil);
                Assert.Equal(2, _blocked.GetAllBlockedApps().Count(b => b.AppName is "Slack" or "Notion"));
                Assert.Null(new AppSettings().BlockedApps);
            }
            finally
            {
                _blocked.UnblockApp(slack, out _);
                _blocked.UnblockApp(notion, out _);
            }
        }

        [Theory]
        [InlineData("WINWORD", null, "", true)]
        [InlineData("WWAHost", "4DF9E0F8.Netflix_mcm4njqhnhss8!Netflix.App", "", true)]
        [InlineData("notepad", null, "", true)]
        [InlineData("notepad", "Microsoft.WindowsNotepad_8wekyb3d8bbwe!App", "", false)]
        [InlineData("game", null, @"D:\Games\steamapps\common\Game\game.exe", true)]
        [InlineData("Scrivener", null, "", false)]
        public void IgnoredAppsAreKnownByNameAppIdOrSteamFolder(string name, string appUserModelId, string image, bool ignored)
        {
            Assert.Equal(ignored, IntegrationOptions.Default.IsIgnored(App(name, appUserModelId, image)));
        }

        [Theory]
        [InlineData("ms-teams", "", 0, EditorType.Ordinary, EditorApp.Teams, HtmlEditorType.Native)]
        [InlineData("Teams", "tag:div;", 0, EditorType.Ordinary, EditorApp.Teams, HtmlEditorType.Modern)]
        [InlineData("slack", "tag:div;class:ql-editor ql-blank;", 0, EditorType.Ordinary, EditorApp.Slack, HtmlEditorType.Quill)]
        [InlineData("chrome", "tag:textarea;", 0, EditorType.Ordinary, EditorApp.CHROME, HtmlEditorType.Textarea)]
        public void AnIA2EditorIsClassifiedByItsProcessTagAndClass(string process, string attributes, int role, EditorType type, EditorApp app, HtmlEditorType htmlType)
        {
            var element = new Accessible2Info(new FakeAccessibleText("", role) { Attributes = attributes }.Accessible);

            var info = EditorInfoHelper.GetEditorInfo(element, null, App(process));

            Assert.Equal((type, app, htmlType), (info.Type, info.App, info.HtmlEditorType.Value));
        }

        [Theory]
        [InlineData("OUTLOOK", 50030, EditorType.Document, EditorApp.Outlook)]
        [InlineData("OUTLOOK", UIA_ControlTypeIds.UIA_EditControlTypeId, EditorType.Header, EditorApp.Outlook)]
        [InlineData("devenv", UIA_ControlTypeIds.UIA_EditControlTypeId, EditorType.Custom, EditorApp.Unknown)]
        [InlineData("Scrivener", UIA_ControlTypeIds.UIA_EditControlTypeId, EditorType.Text, EditorApp.Unknown)]
        [InlineData("Scrivener", 50000, null, null)] // a button: no editor
        public void AUIAEditorIsClassifiedByItsProcessAndControlType(string process, int controlType, EditorType? type, EditorApp? app)
        {
            var element = new AutomationElementInfo(FakeElement.Create(controlType));

            var info = EditorInfoHelper.GetEditorInfo(element, null, App(process));

            Assert.Equal((type, app), (info?.Type, info?.App));
        }

        // AttachedEditorManager's rule for which focused IA2 editors it attaches to, from the editor's attributes and name.
        [Theory]
        [InlineData(EditorApp.Slack, HtmlEditorType.Quill, "id:date-date;", "", false)] // one of Slack's pickers
        [InlineData(EditorApp.CHROME, HtmlEditorType.Textarea, "id:site-search;", "", false)] // ignored by its id
        [InlineData(EditorApp.CHROME, HtmlEditorType.Textarea, "", "Email address", false)] // ignored by its name
        [InlineData(EditorApp.Teams, HtmlEditorType.Native, "", "", false)] // Teams' native boxes but the conversation title
        [InlineData(EditorApp.CHROME, HtmlEditorType.Textarea, "id:message;", "Message", true)]
        public void AnIA2EditorIsAttachedToUnlessAnAppRuleOrTheIgnoreListSaysNo(EditorApp app, HtmlEditorType htmlType, string attributes, string name, bool attached)
        {
            var editor = new AccessibleTextInfo(new FakeAccessibleText("") { Attributes = attributes, Name = name }.Accessible);
            var shouldAttachTo = typeof(AttachedEditorManager).GetMethod("ShouldAttachTo",
                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(AccessibleTextInfo), typeof(EditorInfo) }, null);

            var result = shouldAttachTo.Invoke(null, new object[] { editor, new EditorInfo(EditorType.Ordinary, app, null, App("chrome"), htmlType) });

            Assert.Equal(attached, result);
        }

        [Theory]
        [InlineData(900, 300, 1000, 300, Dock.Right)]
        [InlineData(500, -30, 500, 0, Dock.Top)]
        [InlineData(500, 700, 500, 550, Dock.Bottom)]
        public void ADroppedWidgetSnapsToTheNearestEdgeOfItsWindow(double left, double top, double snappedLeft, double snappedTop, Dock dock)
        {
            // A 100 x 50 widget in a 1100 x 600 window.
            var snap = WidgetPlacementManager.DetermineSnapPlacement(new Rect(left, top, 100, 50), new Size(1100, 600));

            Assert.Equal(new WidgetPlacement(new Point(snappedLeft, snappedTop), dock), snap);
        }

        /// <summary>A UI Automation element that answers only its cached control type.</summary>
        private class FakeElement : RealProxy, IRemotingTypeInfo
        {
            private readonly int _controlType;

            private FakeElement(int controlType) : base(typeof(MarshalByRefObject))
            {
                _controlType = controlType;
            }

            public static IUIAutomationElement Create(int controlType) => (IUIAutomationElement)new FakeElement(controlType).GetTransparentProxy();

            public string TypeName { get; set; }

            public bool CanCastTo(Type fromType, object o) => fromType == typeof(IUIAutomationElement);

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return call.MethodName == "get_CachedControlType"
                    ? new ReturnMessage(_controlType, null, 0, call.LogicalCallContext, call)
                    : new ReturnMessage(new NotSupportedException(call.MethodName), call);
            }
        }
    }
}
