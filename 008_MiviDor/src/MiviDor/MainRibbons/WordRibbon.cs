/*
 * Builds and serves a Word ribbon for the add-in. GetCustomUI loads the embedded ribbon XML, adds
 * report groups and buttons, Home-tab menu entries, inspiration menu items and, on Office 2010 or
 * newer, a "Create Snippet" entry in several context menus. Office then calls the public methods
 * by the callback names written into that XML to get images, labels, visibility and enabled state,
 * and to run actions. Each action reads the control's tag, whose first part before ';' is a menu
 * item id, and hands it to the analysis manager of the window that raised it. OnLoad keeps the
 * IRibbonUI and subscribes to window, realtime and feature-change notifications, which turn into
 * ribbon invalidations until Dispose unsubscribes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml.Linq;

using GalaSoft.MvvmLight.Messaging;

using log4net;

using ManagedOffice;

using MethodBoundaryAspect.Fody.Attributes;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

using BrideDor;
using BrideDor.InlineAssistant;
using BrideDor.Messages;
using BrideDor.Ribbons;

using CalnoVex;

using EvleLio;
using EvleLio.Common;
using EvleLio.Common.MainRibbonMnu;

using MiviDor.MainRibbons;

using Application = Microsoft.Office.Interop.Word.Application;
using Window = Microsoft.Office.Interop.Word.Window;

namespace MiviDor.MainRibbons
{
    /// <summary>
    /// Office finds ribbon callbacks by name through COM, so every string such as "GetButtonImage"
    /// or "RunReportFromPwaTab" in the generated XML must match a public method of this class.
    /// </summary>
    [ComVisible(true)]
    [LogAndIgnoreException(AttributeTargetMemberAttributes = MulticastAttributes.Public)]
    public class WordRibbon : RibbonBase, IRibbonExtensibility
    {
        private static readonly ILog _log = LogManager.GetLogger("MainRibbon");

        /// <summary>
        /// Set in OnLoad. Invalidate and InvalidateControl need it to make Office query the
        /// callbacks again.
        /// </summary>
        private IRibbonUI _ribbon;

        /// <summary>
        /// Filled lazily by the GetRibbonLabel callback and never cleared, so the label is computed
        /// once per ribbon instance.
        /// </summary>
        private string _ribbonLabel;

        /// <summary>
        /// Any exception while building the XML is logged and the unmodified resource text is
        /// returned, so the ribbon falls back to its static layout without the dynamic items.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            var resource = GetResourceText("MiviDor.MainRibbons.WordRibbon.xml");
            try
            {
                // Office 2007 only accepts the 2006/01 customUI namespace, so the 2009/07
                // namespace is swapped in the raw text before parsing.
                if (!OfficeVersion.Is2010OrNewer)
                {
                    resource = resource.Replace(
                                 "http://schemas.microsoft.com/office/2009/07/customui",
                                 "http://schemas.microsoft.com/office/2006/01/customui");
                }

                var doc = XDocument.Parse(resource);
                // New elements must be created in the document's default namespace. Elements with
                // no namespace would not belong to the customUI schema.
                var ns = doc.Root.GetDefaultNamespace();

                var pwaTab = GetElementById(doc, "TelroRiaTab");
                // New groups are inserted before the "Others" group of the custom tab, which keeps
                // "Others" after them.
                var pwaGroup = GetElementById(pwaTab, "Others");

                // GroupBy keeps groups in the order their keys first appear and keeps items in
                // source order. ToArray lets the same grouping be walked twice, for the custom tab
                // and for the Home menu.
                var groups = MainRibbonMenuUtil.GetDynMenuItems(
                               PwaSettings.Instance.IsEnterprise,
                               PwaSettings.Instance.ShowFinancialReport,
                               true)
                           .GroupBy(x => x.group)
                           .ToArray();

                foreach (var g in groups)
                {
                    var grp = GetElementById(doc, g.Key);
                    // A group already defined in the XML is reused and only gets buttons. Any
                    // other key becomes a new group whose id and label are both the key.
                    if (grp == null)
                    {
                        // create new group

                        grp = new XElement(
                                ns + "group",
                                new XAttribute("id", g.Key),
                                new XAttribute("label", g.Key),
                                new XAttribute("getImage", "GetGroupImage"));
                        if (g.Key == "Plagiarism")
                        {
                            // Only the "Plagiarism" group gets a visibility callback.
                            // OnFeatureStateChanged invalidates this id when that feature toggles.
                            grp.SetAttributeValue("getVisible", "Plagiarism_GetVisible");
                        }

                        pwaGroup.AddBeforeSelf(grp);
                    }

                    foreach (var x in g)
                    {
                        // The tag "id;name" is what RunReport and the default case of
                        // GetButtonImage split on ';'. For example, id "x" with name "Y" gives the
                        // tag "x;Y", the icon "x.png" and the action name "x".
                        var button = new XElement(
                                ns + "button",
                                new XAttribute("id", x.id),
                                new XAttribute("label", x.name),
                                new XAttribute("size", "large"),
                                new XAttribute("supertip", x.title),
                                new XAttribute("getEnabled", "GetButtonEnabled"),
                                new XAttribute("getImage", "GetButtonImage"),
                                new XAttribute("tag", x.id + ";" + x.name),
                                new XAttribute("onAction", "RunReportFromPwaTab"));

                        // Explicitly inject any features that have an internal implementation to get props like ordering
                        if (x.id == "critique")
                        {
                            // This id equals x.id, which is the control id that
                            // OnFeatureStateChanged invalidates for "CritiqueAI".
                            button.SetAttributeValue("getVisible", "Critique_GetVisible");
                        }                                                                        

                        grp.Add(button);
                    }
                }

                // Home tab
                var runReportMenu = GetElementById(doc, "RunReportMenu");
                foreach (var g in groups)
                {
                    // Each group adds a separator titled with the group key, followed by its
                    // buttons. The separator id embeds the key so every separator gets its own id.
                    runReportMenu.Add(
                        new XElement(
                            ns + "menuSeparator",
                            new XAttribute("id", $"RunReportMenu_Separator_{g.Key}"),
                            new XAttribute("title", g.Key)));

                    foreach (var x in g)
                    {
                        // These ids are prefixed with "RunReportMenu_" so they do not clash with
                        // the custom-tab buttons, which use the raw item id. The label adds the
                        // item's label in parentheses when it has one.
                        var button = new XElement(
                                ns + "button",
                                new XAttribute("id", "RunReportMenu_" + x.id),
                                new XAttribute("label", GetDynMenuItemText(x)),
                                new XAttribute("supertip", x.title),
                                new XAttribute("getImage", "GetButtonImage"),
                                new XAttribute("tag", x.id + ";" + x.name),
                                new XAttribute("onAction", "RunReportFromHomeTab"));

                        // Explicitly inject any features that have an internal implementation to get props like ordering
                        if (x.id == "critique")
                        {
                            button.SetAttributeValue("getVisible", "Critique_GetVisible");
                        }
                        
                        runReportMenu.Add(button);
                    }
                }

                // Inspiration Menus
                var inspirationMenu1 = GetElementById(doc, "RunInspirationMenu");
                // Both menus get the same items. The item ids are prefixed with each menu's own
                // id, which keeps control ids unique across the two menus.
                var inspirationMenu2 = GetElementById(doc, "RunInspirationMenu2");
                var inspirationItems = MainRibbonMenuUtil.GetInspirationMenuItems();
                foreach (var inspirationMenu in new[] { inspirationMenu1, inspirationMenu2 })
                {
                    var inspirationMenuId = inspirationMenu.Attribute("id").Value;
                    foreach (var item in inspirationItems)
                    {
                        // The menu id picks the callback. "RunInspirationMenu" maps to the
                        // Home-tab action and the other menu maps to the custom-tab action, which
                        // changes only the location passed on.
                        var action = inspirationMenuId == "RunInspirationMenu" ? "RunInspirationFromHomeTab" : "RunInspirationFromPwaTab";
                        var button = new XElement(
                            ns + "button",
                            new XAttribute("id", inspirationMenuId + "_" + item.id),
                            new XAttribute("label", item.name),
                            new XAttribute("supertip", item.title),
                            new XAttribute("tag", item.id + ";" + item.name),
                            new XAttribute("onAction", action));

                        inspirationMenu.Add(button);
                    }
                }

                // context menus
                if (OfficeVersion.Is2010OrNewer)
                {
                    var contextMenu = new[] {
                    "ContextMenuText", "ContextMenuList", "ContextMenuTable", "ContextMenuListTable",
                    "ContextMenuField", "ContextMenuSpell", "ContextMenuGrammar", "ContextMenuComment"
                };

                    var contextMenus = new XElement(ns + "contextMenus");
                    foreach (var x in contextMenu)
                    {
                        // Each context menu gets a separator and a button with fresh random ids.
                        // The same literal id cannot be repeated across the eight menus.
                        contextMenus.Add(new XElement(
                                           ns + "contextMenu",
                                           new XAttribute("idMso", x),
                                           new XElement(
                                               ns + "menuSeparator",
                                               new XAttribute("id", GetRandomId())),
                                           new XElement(
                                               ns + "button",
                                               new XAttribute("id", GetRandomId()),
                                               new XAttribute("label", "Create Snippet"),
                                               new XAttribute("onAction", "CreateSnippet"),
                                               new XAttribute("getVisible", "CreateSnippet_GetVisible"))));
                    }

                    // The element is appended as the last child of the root element.
                    doc.Root.Add(contextMenus);
                }

                return doc.ToString();
            }
            catch (Exception ex)
            {
                GlobalExceptionHandler.LogError(ex);
                return resource;
            }
        }

        #region IRibbonExtensibility Members

        /// <summary>
        /// Manifest resource names are compared without regard to case. The method returns null
        /// when no resource matches.
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            var asm = Assembly.GetExecutingAssembly();
            var resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }
        #endregion

        #region Private helpers

        /// <summary>
        /// The optional label is appended in parentheses. For example, name "Grammar" with label
        /// "Beta" gives "Grammar (Beta)", and an empty label leaves "Grammar".
        /// </summary>
        internal static string GetDynMenuItemText(MainRibbonMenuDynItem menuItem)
        {
            var name = menuItem.name;
            if (!String.IsNullOrEmpty(menuItem.label))
            {
                name += " (" + menuItem.label + ")";
            }

            return name;
        }

        /// <summary>
        /// Suffixes are added in a fixed order. An enterprise development build gives "TelroRia
        /// Enterprise - Dev".
        /// </summary>
        internal static string GetRibbonLabel()
        {
            string ribbonName = "TelroRia";
            if (PwaSettings.Instance.IsEnterprise)
            {
                ribbonName += " Enterprise";
            }

            if (CommonUtils.IsDevelopment)
            {
                ribbonName += " - Dev";
            }
            return ribbonName;
        }

        /// <summary>
        /// Searches all descendants, not only direct children, and returns the first element whose
        /// id matches, or null. Casting a missing attribute to string yields null, so elements
        /// without an id never match.
        /// </summary>
        private static XElement GetElementById(
          XContainer container,
          string id)
        {
            return container.Descendants()
                .FirstOrDefault(x => (string)x.Attribute("id") == id);
        }

        private static string GetRandomId()
        {
            // The N format gives 32 hex digits that may start with a digit. The leading underscore
            // makes the id start with a non-digit.
            return "_" + Guid.NewGuid().ToString("N");
        }

        #endregion

        #region Overridden Word-Specific Event handlers

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void OnLoad(IRibbonUI ribbonUI)
        {
            // The base handler runs first. The stored ribbon and the subscriptions below must be
            // undone in Dispose.
            base.OnLoad(ribbonUI);
            _ribbon = ribbonUI;

            DocumentWindowManager.Current.DocumentWindowsChanged += OnDocumentWindowsChanged;
            DocumentWindowManager.Current.WindowIsRealtimeOnChanged += OnWindowIsRealtimeOnChanged;
            Messenger.Default.Register<FeatureStateChangedMessage>(this, OnFeatureStateChanged);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public string GetRibbonLabel(IRibbonControl control) => _ribbonLabel ?? (_ribbonLabel = GetRibbonLabel());

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Image GetButtonImage(IRibbonControl control)
        {
            switch (control.Id)
            {
                case "PurchaseButton":
                    return LoadImage("purchase.png");

                case "ToggleRealTimeButton":
                case "ToggleRealTimeButtonTabHome":
                    // Both realtime toggles, one per tab, show the realtime state of the window
                    // that owns the ribbon. When no window is resolved, the state counts as off.
                    return LoadImage(GetIsRealTimeOn(control) ? "realtime.png" : "realtime_off.png");

                case "SettingsButton":
                case "SettingsButtonL":
                    return LoadImage("cog.png");

                case "SendFeedbackButton":
                case "SendFeedbackButtonL":
                    return LoadImage("feedback.png");

                case "WordCloudReportButton":
                    return LoadImage("wordcloud.png");

                case "ClearReportButton":
                    return LoadImage("clearhighlights.png");

                case "TelroRiaHomeGroup":
                    return LoadImage("pwalogo.png");

                case "RunReportMenu":
                    return LoadImage("pwalogo.png");

                case "RunInspirationMenu":
                case "RunInspirationMenu2":
                    return LoadImage("inspiration.png");

                default:
                    // Dynamically added buttons have no fixed case here. Their icon file is named
                    // after the first part of the tag, that is the item id.
                    var icon = control.Tag.Split(';').First();
                    return LoadImage(icon + ".png");
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void ToggleRealTime(IRibbonControl control)
        {
            var am = GetAnalysisManager(control);
            if (am != null)
            {
                // Refresh both toggle buttons at once, because either tab may be visible.
                am.ToggleRealtime();
                UpdateRealTimeButtons();
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void ShowSettingsWindow(IRibbonControl control)
        {
            WordAddIn.Current.ShowSettingsDialog();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SendFeedback(IRibbonControl control)
        {
            Process.Start(PwaSettings.Instance.FeedbackUrl);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public string GetToggleRealTimeLabel(IRibbonControl control)
            => GetIsRealTimeOn(control) ? "Stop Realtime" : "Start Realtime";

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool GetWordCloudButtonVisible(IRibbonControl control) => !PwaSettings.Instance.IsEnterprise;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool GetSendFeedbackButtonVisible(IRibbonControl control) => !PwaSettings.Instance.IsEnterprise;

        /// <summary>
        /// Report buttons are enabled only when the control's window resolves to a document window,
        /// which needs an initialized DocumentWindowManager.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool GetButtonEnabled(IRibbonControl control) => GetAnalysisManager(control) != null;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void RunReportFromHomeTab(IRibbonControl control) => RunReport(control, ProductMetricsLocation.HomeRibbonButton);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void RunReportFromPwaTab(IRibbonControl control) => RunReport(control, ProductMetricsLocation.PwaRibbonButton);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void RunInspirationFromHomeTab(IRibbonControl control) => RunInspirationReport(control, ProductMetricsLocation.HomeRibbonButton);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void RunInspirationFromPwaTab(IRibbonControl control) => RunInspirationReport(control, ProductMetricsLocation.PwaRibbonButton);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void ClearHighlights(IRibbonControl control) => GetAnalysisManager(control)?.ClearAllHighlights();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void CreateSnippet(IRibbonControl control) => InlineAssistantManager.Instance.CreateSnippetFromSelectionAsync();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool CreateSnippet_GetVisible(IRibbonControl control)
        {
            // The snippet entry shows only for users with the feature and only when the selection
            // is non-empty. If there is no selection, both sides are null and compare equal, which
            // hides it.
            if (BrideDor.PritenoService.AuthenticationService.Current.User.HasFeature("SnippetInlineAssistant"))
            {
                // The selection wrapper is disposed after the check. A null value here is allowed
                // by using.
                using (var sel = ManagedApplication.Current?.Selection)
                {
                    return sel?.End != sel?.Start;
                }
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool Plagiarism_GetVisible(IRibbonControl control) => FeatureToggleManager.Instance.IsFeatureEnabled("PlagiarismReportEnabled");

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool Critique_GetVisible(IRibbonControl control) => FeatureToggleManager.Instance.IsFeatureEnabled("CritiqueAI");

        /// <summary>
        /// Unlike the other visibility checks, this one is also true when the experiment flag is
        /// on, even if the feature toggle is off.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool Inspiration_GetVisible(IRibbonControl control) => FeatureToggleManager.Instance.IsFeatureEnabled("InspirationAI") || Experiments.InspirationAI;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void Dispose()
        {
            // Unsubscribing stops the shared window manager and the default Messenger from holding
            // this ribbon and calling it after disposal.
            DocumentWindowManager.Current.DocumentWindowsChanged -= OnDocumentWindowsChanged;
            DocumentWindowManager.Current.WindowIsRealtimeOnChanged -= OnWindowIsRealtimeOnChanged;
            Messenger.Default.Unregister(this);

            base.Dispose();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected override void OnThemeChanged()
        {
            base.OnThemeChanged();

            // Invalidates the whole ribbon, so Office asks for every image again after a theme
            // change.
            Invalidate();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected override void OnUserDetailsChanged()
        {
            base.OnUserDetailsChanged();

            // Only the purchase button depends on user details, so only that control is refreshed.
            InvalidateControl("PurchaseButton");
        }

        #endregion

        #region My Stuff

        private void UpdateRealTimeButtons()
        {
            InvalidateControl("ToggleRealTimeButton");
            InvalidateControl("ToggleRealTimeButtonTabHome");
        }

        /// <summary>
        /// Falls back to false when no document window resolves for the control.
        /// </summary>
        private bool GetIsRealTimeOn(IRibbonControl control) => GetWindow(control)?.AnalysisManager.IsRealtimeOn ?? false;

        private WordAnalysisManager GetAnalysisManager(IRibbonControl control) => GetWindow(control)?.AnalysisManager;

        /// <summary>
        /// Returns null before the manager is initialized, or when the control's context is not a
        /// Word window. In both cases callers treat the window as missing.
        /// </summary>
        private DocumentWindow GetWindow(IRibbonControl control)
        {
            if (DocumentWindowManager.Current.IsInitialized)
            {
                DocumentWindow window = null;
                if (control.Context is Window ctxWindow)
                {
                    window = DocumentWindowManager.Current.GetByWindow(ctxWindow);
                }
                return window;
            }

            return null;
        }

        private void Invalidate()
        {
            // Invalidation is skipped once shutdown has begun, so late events do not reach the
            // ribbon.
            if (Globals.ThisAddIn.HasShutdownStarted) return;

            _ribbon.Invalidate();
        }

        private void InvalidateControl(string controlId)
        {
            if (Globals.ThisAddIn.HasShutdownStarted) return;

            _ribbon.InvalidateControl(controlId);
        }

        #endregion

        #region Event Handlers (not Application/Ribbon, only used here)

        private void RunReport(IRibbonControl control, ProductMetricsLocation location)
        {
            // A null tag becomes an empty string, so arguments[0] is always present, and the item
            // id before the ';' selects the action.
            string[] arguments = ( control.Tag ?? "" ).Split(';');
            EnumMainRibbonActions actionName = MenuActionsManager.Instance.GetActionByName(arguments[0]);

            var am = GetAnalysisManager(control);
            am?.DoAction(actionName, arguments[0], location);
        }

        private void RunInspirationReport(IRibbonControl control, ProductMetricsLocation location)
        {
            string[] arguments = ( control.Tag ?? "" ).Split(';');
            // The action is always Inspiration. The item id from the tag is passed on as the name.
            const EnumMainRibbonActions actionName = EnumMainRibbonActions.Inspiration;

            var am = GetAnalysisManager(control);
            am?.DoAction(actionName, arguments[0], location);
        }

        [LogAndIgnoreException]
        private void OnDocumentWindowsChanged(object sender, EventArgs e)
        {
            // Opening or closing windows changes which window a control resolves to, so every
            // callback result is requested again.
            Invalidate();
        }

        [LogAndIgnoreException]
        private void OnWindowIsRealtimeOnChanged(object sender, EventArgs e)
        {
            UpdateRealTimeButtons();
        }

        [LogAndIgnoreException]
        private void OnFeatureStateChanged(FeatureStateChangedMessage m)
        {
            // Each feature name maps to the control ids whose visibility it drives. "Plagiarism"
            // and "critique" are the ids set in GetCustomUI. Unknown names change nothing.
            if (m.FeatureName == "PlagiarismReportEnabled")
            {
                InvalidateControl("Plagiarism");

                return;
            }

            if (m.FeatureName == "CritiqueAI")
            {
                InvalidateControl("critique");

                return;
            }

            if (m.FeatureName == "InspirationAI")
            {
                // Both inspiration menus are invalidated, because they carry the same items on
                // different tabs.
                InvalidateControl("RunInspirationMenu");
                InvalidateControl("RunInspirationMenu2");
            }
        }
        #endregion
    }
}
