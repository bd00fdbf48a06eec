using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using BrideDor;
using EvleLio.Common.MainRibbonMnu;
using ManagedOffice;
using Microsoft.Office.Core;
using SyneDex;
using SyneDex.Ribbons;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Priteno.Tests
{
    [Collection(TestDataFolder.SettingsFile)]
    public class OutlookAddInTests
    {
        private static readonly string[] CallbackAttributes = { "onLoad", "onAction", "getLabel", "getImage", "getEnabled", "getVisible" };

        [Theory]
        [InlineData("Microsoft.Outlook.Explorer", "16.0", "TabMail")]
        [InlineData("Microsoft.Outlook.Explorer", "14.0", null)]
        [InlineData("Microsoft.Outlook.Mail.Compose", "16.0", "TabNewMailMessage")]
        public void TheRibbonHasTheTelroRiaTabWithTheReportButtonsAndCallbacksOfOutlookRibbon(string ribbonId, string version, string homeTab)
        {
            OfficeVersion.Initialize(version, isOutlook: true);

            var ribbon = XDocument.Parse(new CustomUIBuilder().Build(ribbonId));

            var ns = ribbon.Root.Name.Namespace;
            Assert.Equal("OnLoad", (string)ribbon.Root.Attribute("onLoad"));
            Assert.Equal(homeTab, ribbon.Descendants(ns + "tab").Select(x => (string)x.Attribute("idMso")).FirstOrDefault(x => x != null));
            var tab = ribbon.Descendants(ns + "tab").Single(x => (string)x.Attribute("id") == "TelroRiaTab");
            var groups = tab.Elements(ns + "group").Select(x => (string)x.Attribute("id")).ToList();
            var items = MainRibbonMenuUtil.GetDynMenuItems(PritenoSettings.Instance.IsEnterprise, PritenoSettings.Instance.ShowFinancialReport, false);
            foreach (var item in items)
            {
                var button = tab.Descendants(ns + "button").Single(x => (string)x.Attribute("id") == item.id);
                Assert.Equal(item.group, (string)button.Parent.Attribute("id"));
                Assert.Equal("RunReport", (string)button.Attribute("onAction"));
                Assert.Equal(item.id + ";" + item.name, (string)button.Attribute("tag"));
                Assert.True(groups.IndexOf(item.group) < groups.IndexOf("Others"));
            }

            // Each callback the XML names is a public method of OutlookRibbon taking the ribbon control (or the ribbon, for onLoad).
            foreach (var callback in ribbon.Descendants().SelectMany(x => x.Attributes()).Where(x => CallbackAttributes.Contains(x.Name.LocalName)))
            {
                var method = typeof(OutlookRibbon).GetMethod(callback.Value, BindingFlags.Public | BindingFlags.Instance);
                Assert.True(method != null, callback.Value);
                Assert.Equal(callback.Name.LocalName == "onLoad" ? typeof(IRibbonUI) : typeof(IRibbonControl), method.GetParameters().Single().ParameterType);
            }
        }

        [Fact]
        public void OtherRibbonsGetNoCustomUI()
        {
            Assert.Null(new CustomUIBuilder().Build("Microsoft.Outlook.Mail.Read"));
        }

        [Fact]
        public void TheWindowManagerTracksOutlooksWindowsUntilTheyClose()
        {
            OfficeVersion.Initialize("16.0", isOutlook: true);
            var app = new FakeOutlook();
            var manager = OutlookWindowManager.Current;

            manager.Initialize(app);

            var main = manager.GetWindow(app.Explorer);
            Assert.NotNull(main);
            Assert.Same(main, manager.ActiveWindow);
            Assert.Null(main.AnalysisManager); // no inline reply open

            var inspector = new FakeInspector();
            app.InspectorsRaiseNewInspector(inspector);
            var message = manager.GetWindow(inspector);
            Assert.NotNull(message);
            Assert.Same(main, manager.ActiveWindow);

            app.Explorer.Deactivate?.Invoke();
            inspector.Activate?.Invoke();
            Assert.Same(message, manager.ActiveWindow);

            inspector.Close?.Invoke();
            Assert.Null(manager.GetWindow(inspector));
            Assert.Null(manager.ActiveWindow);
            Assert.Null(inspector.Close);
            Assert.Same(main, manager.GetWindow(app.Explorer));
        }

        private class FakeOutlook : Outlook.Application, Outlook.Explorers, Outlook.Inspectors
        {
            public readonly FakeExplorer Explorer = new FakeExplorer();

            public string Version => "16.0.0.0";
            public COMAddIns COMAddIns => null;
            public Outlook.Explorers Explorers => this;
            public Outlook.Inspectors Inspectors => this;
            public Outlook.Explorer ActiveExplorer() => Explorer;
            public Outlook.Inspector ActiveInspector() => null;
            public object ActiveWindow() => Explorer;

            public event Outlook.ApplicationEvents_11_ItemSendEventHandler ItemSend;
            public event Outlook.ExplorersEvents_NewExplorerEventHandler NewExplorer;
            public event Outlook.InspectorsEvents_NewInspectorEventHandler NewInspector;

            public void InspectorsRaiseNewInspector(Outlook.Inspector inspector) => NewInspector(inspector);
        }

        private class FakeExplorer : Outlook.Explorer
        {
            public string Caption => "Inbox";
            public Outlook.Selection Selection => null;
            public object ActiveInlineResponse => null;
            public object ActiveInlineResponseWordEditor => null;

            public Outlook.ExplorerEvents_10_ActivateEventHandler Activate;
            public Outlook.ExplorerEvents_10_DeactivateEventHandler Deactivate;
            public event Outlook.ExplorerEvents_10_CloseEventHandler Close;
            public event Outlook.ExplorerEvents_10_InlineResponseEventHandler InlineResponse;
            public event Outlook.ExplorerEvents_10_InlineResponseCloseEventHandler InlineResponseClose;

            event Outlook.ExplorerEvents_10_ActivateEventHandler Outlook.ExplorerEvents_10_Event.Activate { add => Activate += value; remove => Activate -= value; }
            event Outlook.ExplorerEvents_10_DeactivateEventHandler Outlook.ExplorerEvents_10_Event.Deactivate { add => Deactivate += value; remove => Deactivate -= value; }
        }

        private class FakeInspector : Outlook.Inspector
        {
            public string Caption => "Re: hello";
            public object CurrentItem => null;
            public Outlook.OlEditorType EditorType => default;
            public object WordEditor => null;
            public bool IsWordMail() => false;

            public Outlook.InspectorEvents_10_ActivateEventHandler Activate;
            public Outlook.InspectorEvents_10_DeactivateEventHandler Deactivate;
            public Outlook.InspectorEvents_10_CloseEventHandler Close;

            event Outlook.InspectorEvents_10_ActivateEventHandler Outlook.InspectorEvents_10_Event.Activate { add => Activate += value; remove => Activate -= value; }
            event Outlook.InspectorEvents_10_DeactivateEventHandler Outlook.InspectorEvents_10_Event.Deactivate { add => Deactivate += value; remove => Deactivate -= value; }
            event Outlook.InspectorEvents_10_CloseEventHandler Outlook.InspectorEvents_10_Event.Close { add => Close += value; remove => Close -= value; }
        }
    }
}
