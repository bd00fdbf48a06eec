/*
 * Supplies Outlook with its ribbon XML and answers the ribbon's callbacks for labels, images,
 * visibility and button clicks. Callbacks tied to a window look up the Outlook window behind the
 * control's context through OutlookWindowManager, then read or act on that window's analysis
 * manager. OnLoad keeps the ribbon UI and subscribes to window events and feature messages, and
 * Dispose removes those subscriptions. The handlers invalidate controls so that Office calls the
 * getters again. No invalidation happens once add-in shutdown has started.
 */
using BrideDor;
using BrideDor.Ribbons;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using GalaSoft.MvvmLight.Messaging;
using MethodBoundaryAspect.Fody.Attributes;
using Microsoft.Office.Core;
using BrideDor.Messages;
using CalnoVex;
using EvleLio;
using EvleLio.Common;
using Windows.Win32;

namespace SyneDex.Ribbons
{
    /// <summary>
    /// Defines the Outlook ribbon.
    /// </summary>
    [ComVisible(true)]
    [LogAndIgnoreException(AttributeTargetMemberAttributes = MulticastAttributes.Public)]
    public partial class OutlookRibbon : RibbonBase, IRibbonExtensibility, IDisposable
    {
        public OutlookRibbon()
        {
            // The builder is created up front because Office asks for the custom UI through
            // GetCustomUI before it calls OnLoad.
            _customUIBuilder = new CustomUIBuilder();
        }

        public string GetCustomUI(string ribbonID)
        {
            return _customUIBuilder.Build(ribbonID);
        }

        public override void OnLoad(IRibbonUI ribbonUI)
        {
            base.OnLoad(ribbonUI);
            // _ribbon stays null until this point, and Invalidate and InvalidateControl use it, so
            // it is set before the event subscriptions below can trigger them.
            _ribbon = ribbonUI;
            OutlookWindowManager.Current.WindowHasDocumentChanged += OnWindowHasDocumentChanged;
            OutlookWindowManager.Current.WindowIsRealtimeOnChanged += OnWindowIsRealtimeOnChanged;
            Messenger.Default.Register<FeatureStateChangedMessage>(this, OnFeatureStateChanged);
        }

        public override void Dispose()
        {
            // This guard makes Dispose idempotent, so a second call neither unsubscribes again nor
            // calls base.Dispose twice.
            if (_disposed)
                return;

            OutlookWindowManager.Current.WindowHasDocumentChanged -= OnWindowHasDocumentChanged;
            OutlookWindowManager.Current.WindowIsRealtimeOnChanged -= OnWindowIsRealtimeOnChanged;
            // Removes every Messenger registration for this instance, including the
            // FeatureStateChangedMessage handler added in OnLoad.
            Messenger.Default.Unregister(this);
            _disposed = true;
            base.Dispose();
        }

        protected override void OnThemeChanged()
        {
            base.OnThemeChanged();
            // Invalidating the whole ribbon makes Office call every getter again, including the
            // image callbacks, after a theme change.
            Invalidate();
        }

        protected override void OnUserDetailsChanged()
        {
            base.OnUserDetailsChanged();
            // Only the purchase button is refreshed when the user details change.
            InvalidateControl("PurchaseButton");
        }

        private void UpdateRealTimeButtons()
        {
            // Both IDs share the realtime label and image callbacks, so each must be invalidated
            // for its text and icon to change.
            InvalidateControl("ToggleRealTimeButton");
            InvalidateControl("ToggleRealTimeButtonTabHome");
        }

        private bool GetIsRealTimeOn(IRibbonControl control)
        {
            // With no context or no matching window, the result is false, so the label reads
            // "Start Realtime" and the icon is realtime_off.png.
            return GetWindow(control)?.IsRealtimeOn ?? false;
        }

        /// <summary>
        /// Gets the label for a ribbon control.
        /// </summary>
        public string GetRibbonLabel(IRibbonControl control)
        {
            // The label is built on the first call and cached, so later changes to the edition or
            // the development flag do not reach it.
            return _ribbonLabel ?? (_ribbonLabel = CreateRibbonLabel());
        }

        /// <summary>
        /// Builds the ribbon label from the product name and edition.
        /// </summary>
        internal static string CreateRibbonLabel()
        {
            // For example, an enterprise build in development yields "TelroRia Enterprise - Dev".
            var label = "TelroRia";
            if (PritenoSettings.Instance.IsEnterprise)
                label += " Enterprise";
            if (CommonUtils.IsDevelopment)
                label += " - Dev";
            return label;
        }

        /// <summary>
        /// Gets the label for a ribbon control.
        /// </summary>
        public string GetToggleRealTimeLabel(IRibbonControl control)
        {
            return !GetIsRealTimeOn(control) ? "Start Realtime" : "Stop Realtime";
        }

        /// <summary>
        /// Gets the visibility of the Word Cloud button for a control.
        /// </summary>
        [LogAndIgnoreException(DefaultReturnValue = false)]
        public bool GetWordCloudButtonVisible(IRibbonControl control)
        {
            // Hidden in the enterprise edition. If the check throws, the attribute returns false
            // and the button is hidden.
            return !PritenoSettings.Instance.IsEnterprise;
        }

        /// <summary>
        /// Gets the visibility of the Send Feedback button for a control.
        /// </summary>
        [LogAndIgnoreException(DefaultReturnValue = false)]
        public bool GetSendFeedbackButtonVisible(IRibbonControl control)
        {
            return !PritenoSettings.Instance.IsEnterprise;
        }

        [LogAndIgnoreException(DefaultReturnValue = false)]
        public bool HasDocument(IRibbonControl control)
        {
            // True only when the control's context resolves to a window that has an analysis
            // manager.
            return GetAnalysisManager(control) != null;
        }

        public bool Plagiarism_GetVisible(IRibbonControl control)
        {
            // Office reads this again when OnFeatureStateChanged invalidates the "Plagiarism"
            // control.
            return FeatureToggleManager.Instance.IsFeatureEnabled("PlagiarismReportEnabled");
        }

        private IOutlookWindow GetWindow(IRibbonControl control)
        {
            var context = control.Context;
            if (context == null)
                return null;

            var window = OutlookWindowManager.Current.GetWindow(context);
            // The COM context object is released right after the lookup. Callers keep only the
            // returned window wrapper.
            ComHelper.TryRelease(context);
            return window;
        }

        private OutlookAnalysisManager GetAnalysisManager(IRibbonControl control)
        {
            return GetWindow(control)?.AnalysisManager;
        }

        /// <summary>
        /// Gets the image for a control.
        /// </summary>
        public Image GetButtonImage(IRibbonControl control)
        {
            // IDs without a case fall through to an image named after the control, so a control
            // "Foo" loads "Foo.png".
            switch (control.Id)
            {
                case "PurchaseButton":
                    return LoadImage("purchase.png");
                case "ToggleRealTimeButton":
                case "ToggleRealTimeButtonTabHome":
                    // The icon follows the realtime state of the window that owns the control.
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
                default:
                    return LoadImage($"{control.Id}.png");
            }
        }

        /// <summary>
        /// Executed when a ribbon button is clicked.
        /// </summary>
        public void ToggleRealTime(IRibbonControl control)
        {
            var manager = GetAnalysisManager(control);
            // With no window or no analysis manager, the click does nothing.
            if (manager == null)
                return;

            manager.ToggleRealtime();
            // invalidate this last so we dom't lose the context
            UpdateRealTimeButtons();
        }

        /// <summary>
        /// Executed when a ribbon button is clicked.
        /// </summary>
        public void RunReport(IRibbonControl control)
        {
            // The tag holds semicolon-separated parts, and only the first part is used as the
            // action name. Split always returns at least one element, so indexing [0] does not
            // throw, even for a null tag.
            var name = (control.Tag ?? "").Split(';');
            var action = MenuActionsManager.Instance.GetActionByName(name[0]);
            // The first tag part is passed both to look up the action and as its name, with the
            // ribbon recorded as the metrics location.
            GetAnalysisManager(control)?.DoAction(action, name[0], ProductMetricsLocation.Ribbon);
        }

        /// <summary>
        /// Shows the settings window.
        /// </summary>
        public void ShowSettingsWindow(IRibbonControl control)
        {
            OutlookAddIn.Current.ShowSettingsDialog();
        }

        /// <summary>
        /// Executed when a ribbon button is clicked.
        /// </summary>
        public void SendFeedback(IRibbonControl control)
        {
            // Opens the configured feedback address through the shell's default handler.
            Process.Start(PritenoSettings.Instance.FeedbackUrl);
        }

        /// <summary>
        /// Executed when a ribbon button is clicked.
        /// </summary>
        public void ClearHighlights(IRibbonControl control)
        {
            GetAnalysisManager(control)?.ClearAllHighlights();
        }

        /// <summary>
        /// Invalidates the ribbon.
        /// </summary>
        private void Invalidate()
        {
            // Once shutdown has started, the ribbon UI is left untouched.
            if (Globals.ThisAddIn.HasShutdownStarted)
                return;

            _ribbon.Invalidate();
        }

        /// <summary>
        /// Invalidates the given control.
        /// </summary>
        private void InvalidateControl(string controlId)
        {
            if (Globals.ThisAddIn.HasShutdownStarted)
                return;

            _ribbon.InvalidateControl(controlId);
        }

        /// <summary>
        /// Executed when the underlying window has a document.
        /// </summary>
        private void OnWindowHasDocumentChanged(object sender, EventArgs e)
        {
            // Whether a window has a document affects several getters, such as HasDocument, so the
            // whole ribbon is refreshed.
            Invalidate();
        }

        /// <summary>
        /// Executed when the underlying window has updated whether realtime is on.
        /// </summary>
        private void OnWindowIsRealtimeOnChanged(object sender, EventArgs e)
        {
            // Only the two realtime toggles depend on this state, so only they are refreshed.
            UpdateRealTimeButtons();
        }

        [LogAndIgnoreException]
        private void OnFeatureStateChanged(FeatureStateChangedMessage m)
        {
            // Only the plagiarism feature is mapped to a control. Messages for any other feature
            // name are ignored.
            if (m.FeatureName == "PlagiarismReportEnabled")
                InvalidateControl("Plagiarism");
        }
    }
}
