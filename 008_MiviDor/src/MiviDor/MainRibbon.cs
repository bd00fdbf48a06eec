/*
 * Builds the add-in's Word ribbon and context-menu entries, and keeps them in step with Word's
 * documents through the shared AddInShared object. At load, ribbon buttons are created from a
 * menu-item list and filed into groups by name, which needs ribbonGroups to be filled first. Word
 * application and document events open, activate, hide and close per-document state (task pane,
 * overlay, realtime state) and re-sync the two realtime buttons' labels and icons. A right-click
 * adds up to five suggestion buttons for the tag under the selection and stores that tag in
 * _selectedTag, which a later click on one of those buttons reads to accept the chosen suggestion.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Office.Tools.Ribbon;
using ManagedOffice;
using MiviDor.ApplicationShared;
using MiviDor.DocPane;
using MiviDor.MainRibbons;
using System.IO;
using MelmeFen;
using MelmeFen.ViewModels.Tags;
using MelmeFen.WordTags;
using MelmeFen.Utils;
using EvleLio;
using System.Reflection;
using log4net;
using MyOffice = Microsoft.Office.Interop.Word;
using EvleLio.WordDialog;
using EvleLio.WordDialog.Payload;
using System.ComponentModel;
using EvleLio.Common.MainRibbonMnu;
using MelmeFen.WordHighlights;
using System.Diagnostics;
using BrideDor;
using BrideDor.ViewModels;
using BrideDor.ApplicationShared;
using static MelmeFen.ApplicationShared.AddInShared;
using MelmeFen.Realtime;
using MelmeFen.Realtime.RtAnalyzers;
using BrideDor.TaskPane;
using MelmeFen.Office;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;

namespace MiviDor {
    public partial class MainRibbon : PwaRibbonBase {
        private System.Windows.Application _app;
        /// <summary>
        /// Holds the suggestion buttons added for the current right-click, so they stay referenced
        /// along with the Click handlers attached through them; the list is cleared at the start of
        /// each right-click.
        /// </summary>
        private readonly List<CommandBarButton> _commandBarButtons;
        /// <summary>
        /// Attached to every suggestion button that AddPopupMenuItem creates.
        /// </summary>
        private _CommandBarButtonEvents_ClickEventHandler _popupMenuItemHandler;
        /// <summary>
        /// Tag found at the selection on the last right-click; SuggestionPopupMenuItem_Click reads
        /// it and resets it to null after accepting.
        /// </summary>
        private DocTagViewModel _selectedTag;
        private WordSaveHandler _wsh;
        private IContainer components;
        private static readonly ILog _log = LogManager.GetLogger("MainRibbon");
        /// <summary>
        /// Maps group names from the menu-item list to designer groups; it stays null until
        /// InitRibbonGroups runs, so GetRibbonGroup must not be called before that.
        /// </summary>
        Dictionary<string, RibbonGroup> ribbonGroups;

        void Application_WindowSize(MyOffice.Document Doc, MyOffice.Window Wn) {
            // A minimized window has nothing to draw on, so the overlay is left alone.
            if (Wn.WindowState == MyOffice.WdWindowState.wdWindowStateMinimize) return;

            using ManagedDocument doc = new ManagedDocument(Doc, true);
            // A resize or restore can leave the overlay hidden; it is shown again with the
            // document's current analysis view model.
            if (!AddInShared.IsOverlayVisible(doc)) {
                var sliderDataViewModel = AddInShared.GetAnalysisViewModel(doc);
                AddInShared.UnHideOverlay(doc, sliderDataViewModel);
            }
        }

        private void MainRibbon_Close1(object sender, EventArgs e) {
            AddInShared.Dispose();
            AddInShared = null; 

            // Each collect and wait-for-finalizers pass can free objects released by finalizers in
            // the pass before, so three rounds release more of the wrappers left after the shared
            // state is disposed.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        private void RealtimeStopped(object sender, EventArgs e) {
            _realtimeButton.Label = "Start Realtime";
            _realtimeButton.SuperTip = "Start realtime spelling, grammar, and style suggestions.";
            _realtimeButtonTabHome.Label = "Start Realtime";
            _realtimeButtonTabHome.SuperTip = "Start realtime spelling, grammar, and style suggestions.";
            // Swaps the image on both realtime buttons to match the label just set.
            SwitchRealtimeIcon(false);
        }

        private void RealtimeStarted(object sender, EventArgs e) {
            _realtimeButton.Label = "Stop Realtime";
            _realtimeButton.SuperTip = "Stop realtime spelling, grammar, and style suggestions.";
            _realtimeButtonTabHome.Label = "Stop Realtime";
            _realtimeButtonTabHome.SuperTip = "Stop realtime spelling, grammar, and style suggestions.";
            SwitchRealtimeIcon(true);
        }

        void Application_DocumentChange() {
            using var doc = ManagedDocument.FromApplication(Globals.ThisAddIn.Application);
            // No active document, e.g. when the last window closes, so there is nothing to set up.
            if (doc == null) return;
            // Documents already handled by the NewDocument or DocumentOpen events are marked
            // initialized, so this only sets up documents those events missed, and never twice.
            if (!doc.IsInitialzied) {
                DocumentOpened(doc.ManagedObject, true);
            }
            AddInShared.IsDocumentOpen = true;
        }

        private void ApplyEnterpriseChanges() {
            // Enterprise builds change the tab label, e.g. "X" becomes "X Enterprise", and hide
            // two buttons.
            if (!PwaSettings.Instance.IsEnterprise) return;

            mainTab.Label = $"{mainTab.Label} Enterprise";
            // Single throws unless exactly one button has this label, so this must run after
            // AddCustomButtons has added the Word Cloud and Feedback buttons.
            mainPWAGroup.Items.OfType<RibbonButton>().Single(i => i.Label == "Word Cloud").Visible = false;
            mainPWAGroup.Items.OfType<RibbonButton>().Single(i => i.Label == "Feedback").Visible = false;
        }

       

        private void App_WindowBeforeRightClick(MyOffice.Selection sel, ref bool cancel) {
            var popupCommandBars = Globals.ThisAddIn.Application.CommandBars;
            // Clears the state left by the previous right-click before any menu is rebuilt.
            _selectedTag = null;
            _commandBarButtons.Clear();

            foreach (CommandBar popupCommandBar in popupCommandBars) {
                // Only these three built-in context menus get suggestions; a failure on one menu
                // is swallowed so the others are still filled.
                if (popupCommandBar.Name == "Text" || popupCommandBar.Name == "Spelling" || popupCommandBar.Name == "Grammar") {
                    try {
                        AddPopupMenuItem(popupCommandBar);
                    } catch {
                    }
                }
            }
        }

        private void AddPopupMenuItem(CommandBar popupCommandBar) {
            // Type.Missing tells COM to use the default for each optional argument of
            // Controls.Add.
            System.Object oParameter = System.Type.Missing;

            // Buttons from an earlier right-click carry this tag and are deleted first, so
            // suggestions do not pile up across clicks.
            var removeButtons = popupCommandBar.Controls.OfType<CommandBarButton>().Where(b => b.Tag == "PWA_TAG");
            foreach (var btn in removeButtons) btn.Delete(true);

            using (var sel = new ManagedSelection(Globals.ThisAddIn.Application.Selection, true)) {
                using (var activeDoc = sel.Document) {
                    AnalysisViewModel viewModel = AddInShared.GetAnalysisViewModel(activeDoc);
                    if (viewModel == null) return;

                    using (var range = sel.Range) {
                        // Moves the view model to the selection and returns the tag there; with no
                        // tag or no suggestions the menu keeps only Word's own entries.
                        _selectedTag = viewModel.SetCurrentPosition(new WordRange(range, false));
                        if (_selectedTag == null || !_selectedTag.Suggestions.Any()) return;
                    }
                }
            }
            int suggestionCount = 0;
            foreach (var suggestion in _selectedTag.Suggestions) {
                // The final true makes the button temporary.
                CommandBarButton newPopupMenuItem =
                    (CommandBarButton)popupCommandBar.Controls.Add(MsoControlType.msoControlButton,
                        oParameter,
                        oParameter,
                        oParameter, true);

                newPopupMenuItem.Click += _popupMenuItemHandler;

                string caption = suggestion.Suggestion;
                newPopupMenuItem.Caption = caption;
                newPopupMenuItem.Tag = "PWA_TAG";
                // The first suggestion starts a new group, drawing a separator above the added
                // items.
                if (suggestionCount == 0) newPopupMenuItem.BeginGroup = true;
                _commandBarButtons.Add(newPopupMenuItem);
                // The counter is raised before the check, so at most five buttons are added: with
                // seven suggestions the loop stops after the fifth.
                if (++suggestionCount == 5) break;
            }
        }

        private void SuggestionPopupMenuItem_Click(CommandBarButton button, ref bool CancelDefault) {
            try {
                if (_selectedTag != null) {
                    var caption = button.Caption;
                    // The suggestion is found again by caption text, so if two suggestions share a
                    // caption the first one is accepted.
                    _selectedTag.CurrentSuggestion = _selectedTag.Suggestions.FirstOrDefault(s => s.Suggestion == caption);
                    _selectedTag.AcceptCurrentSuggestion();
                    _selectedTag = null;
                }
            } catch (Exception) {
            }
        }

        void wsh_AfterUiSaveCancelledEvent(MyOffice.Document doc) {
            // The save event can arrive off Word's main thread, so the work is queued onto it.
            TaskRunner.Instance.RunInWordMainThreadAsync(() => {
                SetSaving(doc, false);
                RestoreMarkings(doc);
                return;
            }, false);
        }

        static int GetLineNumber(Microsoft.Office.Interop.Word.Range range) {
            // Information returns an object, cast here to the line number of the range's first
            // character.
            return (int)range.Information[Microsoft.Office.Interop.Word.WdInformation.wdFirstCharacterLineNumber];
        }

        void wsh_AfterAutoSaveEvent(MyOffice.Document doc, bool isclosed) {
            try {
                // After a close only the after-save step runs; markings are restored only while
                // the document is still open.
                if (!isclosed) {
                    TaskRunner.Instance.RunInWordMainThreadAsync(() => {
                        SetSaving(doc, false);
                        RestoreMarkings(doc);
                        return;
                    }, false);
                } else {
                    TaskRunner.Instance.RunInWordMainThreadAsync(() => {
                        SetSaving(doc, false);
                        return;
                    }, false);
                }
            } catch (Exception ex) {
                ExceptionUtils.LogException(ex);
            }
        }

        void RestoreMarkings(MyOffice.Document activeDoc) {
            try {

            } catch (Exception ex) {
                ExceptionUtils.LogException(ex);
            }
        }

        void Application_DocumentBeforeSave(MyOffice.Document doc, ref bool saveasui, ref bool cancel) {
            try {
                // Exceptions are logged and not rethrown, so the save goes ahead even if this step
                // fails.
                AddInShared.DocumentBeforeSave(doc);
              
            } catch (Exception ex) {
                ExceptionUtils.LogException(ex, "Document before save");
            }
        }

        void Application_DocumentBeforeClose(MyOffice.Document doc, ref bool cancel) {
            try {
                _log.Debug("Document before close");
               // Failures are logged and swallowed, so the close is not blocked.
               AddInShared.BeforeDocumentClose(doc);
                _log.Debug("Document end before close");
            } catch (Exception ex) {
                ExceptionUtils.LogException(ex);
            }
        }

        void TempClearAllTags(MyOffice.Document activeDoc) {
            if (activeDoc == null) return;
            if (AddInBase<object>.UseOverlay) return;
        }

        void SetSaving(Microsoft.Office.Interop.Word.Document activeDoc, bool isSaving) {
            if (activeDoc == null) return;
            try {
                // Passing true does nothing beyond the null check; only false runs the after-save
                // handling.
                if (!isSaving)
                    AddInShared.DocumentAfterSave(activeDoc);
            } catch (Exception ex) {
                ExceptionUtils.LogException(ex);
            }
        }

        void Application_DocumentBeforePrint(MyOffice.Document doc, ref bool cancel) {

        }

        void DocumentOpened(MyOffice.Document Doc, bool isNew) {
            try {
                // Document-dependent buttons are enabled first, as a document now exists.
                EnableToolBar();
                var doc = new ManagedDocument(Doc, false);
                
                _log.Debug("Document open");
                // Panes left from closed documents are removed before this document's pane is
                // added.
                AddInShared.RemoveOrphanedTaskPanes();
            
                AddInShared.IsDocumentOpen = true;
                // May be null; the ignore-data load and button sync below are skipped in that
                // case.
                var viewModel = AddInShared.GetAnalysisViewModel(doc);

                AddInShared.AddTaskPane(doc, null);
                var vstoDoc = Globals.Factory.GetVstoObject(Doc);

                // Hooks per-document window events so the overlay and realtime buttons follow the
                // active document.
                vstoDoc.ActivateEvent += ThisDocument_ActivateEvent;
                vstoDoc.Deactivate += ThisDocument_DeactivateEvent;
                vstoDoc.Shutdown += ThisDocument_Shutdown;
                // Marks the document so Application_DocumentChange will not run this setup again.
                doc.IsInitialzied = true;
                if (viewModel != null) {
                    viewModel.LoadIgnoreData(doc);
                    // The realtime buttons are shared by all documents, so their labels follow
                    // this document's state.
                    if (viewModel.RealtimeEnabled) {
                        RealtimeStarted(null, null);
                    } else {
                        RealtimeStopped(null, null);
                    }
                }
                _log.Debug("Document end open");
                if (PwaSettings.Instance.AutoStartRealtimeWord) {
                    AddInShared.StartRealtime(viewModel);
                }
            } catch (Exception ex) {
                ExceptionUtils.LogException(ex);

            }
        }

        void ThisDocument_Shutdown(object sender, EventArgs e) {
            AddInShared.IsDocumentOpen = false;
            // Buttons are disabled only when the last open document has closed.
            if (Globals.ThisAddIn.Application.Documents.Count == 0) {
                DisableToolBar();
            }
        }

        void DisableToolBar() {
            foreach (var button in _documentButtons) {
                button.Enabled = false;
            }
        }

        void EnableToolBar() {
            foreach (var button in _documentButtons) {
                button.Enabled = true;
            }
        }

        void Application_NewDocument(MyOffice.Document Doc) {
            DocumentOpened(Doc, true);
        }

        void Application_DocumentOpen(MyOffice.Document Doc) {
            DocumentOpened(Doc, false);
        }

       

        void ThisDocument_DeactivateEvent(object sender, Microsoft.Office.Tools.Word.WindowEventArgs e) {
            using ManagedDocument doc = ManagedDocument.FromApplication(Globals.ThisAddIn.Application);
            // Hides the overlay only if the window has really lost focus.
            if (doc != null && !e.Window.Active) {
                AddInShared.HideOverlay(doc);
            }
        }

        void ThisDocument_ActivateEvent(object sender, Microsoft.Office.Tools.Word.WindowEventArgs e) {
            using ManagedDocument doc = ManagedDocument.FromApplication(Globals.ThisAddIn.Application);
            if (doc == null) return;
            var viewModel = AddInShared.GetAnalysisViewModel(doc);
            // A debug switch can skip the debounced redraw on activation.
            if (!DebugFeatureToggle.DontforceRdrawOnActivate) {
                AddInShared.ForceRedrawDebounced(doc, viewModel);
            }
            if (viewModel != null) {
                AddInShared.UnHideOverlay(doc, viewModel);
                // Realtime state belongs to each document's view model, so switching windows
                // re-syncs the shared button labels and icons.
                if (viewModel.RealtimeEnabled) {
                    RealtimeStarted(null, null);
                } else {
                    RealtimeStopped(null, null);
                }
            }
        }

        private void CbDynamicButtons(object sender, RibbonControlEventArgs e) {
            RibbonButton thisButton = sender as RibbonButton;
            // The tag holds the menu item id set in AddCustomButtons; a null tag becomes an empty
            // string before the action is looked up.
            string tag = ((thisButton.Tag ?? "").ToString());
            EnumMainRibbonActions act = MenuActionsManager.Instance.GetActionByName(tag);
            AddInShared.DoAction(act, thisButton.Label, tag);
        }

        public void SwitchRealtimeIcon(bool on) {
            // Both realtime buttons, on the custom tab and on the Home tab, always show the same
            // icon.
            _realtimeButton.Image = MainRibbonMenuUtil.LoadImageFromResource(on ? "realtime.png" : "realtime_off.png");
            _realtimeButtonTabHome.Image = MainRibbonMenuUtil.LoadImageFromResource(on ? "realtime.png" : "realtime_off.png");
        }

        void CbRealtime(object sender, RibbonControlEventArgs e) {
            AddInShared.ToggleRealtime();
        }

        /// <summary>
        /// The number keeps control names distinct: 1000 gives "btname1000" on the Home tab, 2000
        /// gives "btname2000" on the custom tab.
        /// </summary>
        private RibbonButton CreateRealtimeButton(int i) {
            var _realtimeButton = this.Factory.CreateRibbonButton();
            _realtimeButton.Label = "Start Realtime";
            _realtimeButton.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
            _realtimeButton.SuperTip = "Start realtime spelling, grammar, and style suggestions.";
            _realtimeButton.ShowImage = true;
            _realtimeButton.Name = "btname" + i;
            _realtimeButton.Image = MainRibbonMenuUtil.LoadImageFromResource("realtime_off.png");
            _realtimeButton.Click += CbRealtime;
            return _realtimeButton;
        }

        void AddRealtimeButtonToHomeTab() {
            MyTabHome = this.Factory.CreateRibbonTab();
            MyTabHome.SuspendLayout();
            // An Office control id of TabHome puts the group into Word's built-in Home tab instead
            // of creating a new tab.
            MyTabHome.ControlId.ControlIdType = RibbonControlIdType.Office;
            MyTabHome.ControlId.OfficeId = "TabHome";
          
            _groupHomePwa = this.Factory.CreateRibbonGroup();
            _groupHomePwa.Label = "TelroRia";
            _groupHomePwa.Name = "_groupHomePwa";

            _realtimeButtonTabHome = CreateRealtimeButton(1000);
            _groupHomePwa.Items.Add(_realtimeButtonTabHome);
            // Added to the document buttons so it is enabled and disabled with the rest.
            _documentButtons.Add(_realtimeButtonTabHome);

            

            MyTabHome.Groups.Add(this._groupHomePwa);
            MyTabHome.Name = "Home";
            this.Tabs.Add(this.MyTabHome);

            MyTabHome.ResumeLayout(false);
            MyTabHome.PerformLayout();
        }

        private void AddCustomButtons() {
            string Artificial = Path.Combine(CommonUtils.GetLocalBasePath(), "Graphics/toolpane/");

            // Realtime buttons are created only when the shared settings allow realtime.
            if (AddInShared.ShowRealtime) {
                // Create a button and insert it.

                _realtimeButton = CreateRealtimeButton(2000);
                _documentButtons.Add(_realtimeButton);
                _groupCore.Items.Add(_realtimeButton);
                // A failure adding the Home tab button is swallowed, so the rest of the ribbon
                // still builds.
                try {
                    AddRealtimeButtonToHomeTab();
                } catch {
                    //Do nothing
                }
                
            }

            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainRibbon));
            foreach (var item in MainRibbonMenuUtil.GetDynMenuItems(PwaSettings.Instance.IsEnterprise, PwaSettings.Instance.ShowFinancialReport)) {
                var tb = this.Factory.CreateRibbonButton();
                // Items whose group name is not in ribbonGroups land in mainPWAGroup.
                GetRibbonGroup(item.group).Items.Add(tb);
                tb.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
                tb.Label = item.name;
                tb.SuperTip = item.title;
                tb.ShowImage = true;
                // The realtime item borrows the grammar icon; any other id uses its own file, e.g.
                // id "x" loads "x.png".
                string iconfile = (item.id == "realtime" ? "grammar" : item.id) + ".png";
                tb.Image = MainRibbonMenuUtil.LoadImageFromResource(iconfile);
                tb.Tag = item.id;
                tb.Click += CbDynamicButtons;
                tb.KeyTip = item.hotkey.ToUpper();
                _documentButtons.Add(tb);
            }
            // Create a button and insert it.
            var copyAllButton = this.Factory.CreateRibbonButton();
            mainPWAGroup.Items.Add(copyAllButton);
            copyAllButton.Label = "Word Cloud";
            copyAllButton.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
            copyAllButton.SuperTip = "Word Cloud";
            copyAllButton.ShowImage = true;
            copyAllButton.Image = MainRibbonMenuUtil.LoadImageFromResource("wordcloud.png");
            copyAllButton.Click += CbWordCloud;
            copyAllButton.KeyTip = "C1";
            _documentButtons.Add(copyAllButton);
            



            var separator = this.Factory.CreateRibbonSeparator();
            mainPWAGroup.Items.Add(separator);

            var settings = this.Factory.CreateRibbonButton();
            // Settings and Feedback are not added to the document buttons, so they stay enabled
            // with no document open.
            mainPWAGroup.Items.Add(settings);
            settings.Label = "Settings";
            settings.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
            settings.SuperTip = "Settings";
            settings.ShowImage = true;
            settings.Image = MainRibbonMenuUtil.LoadImageFromResource("cog.png");
            settings.Click += CbSettings;
            settings.KeyTip = "S1";


            separator = this.Factory.CreateRibbonSeparator();
            mainPWAGroup.Items.Add(separator);

            var feedback = this.Factory.CreateRibbonButton();
            mainPWAGroup.Items.Add(feedback);
            feedback.Label = "Feedback";
            feedback.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
            feedback.SuperTip = "Feedback";
            feedback.ShowImage = true;
            feedback.Image = MainRibbonMenuUtil.LoadImageFromResource("feedback.png");
            feedback.Click += CbFeedback;
            feedback.KeyTip = "";
            
            separator = this.Factory.CreateRibbonSeparator();
            mainPWAGroup.Items.Add(separator);

            var clearAllButton = this.Factory.CreateRibbonButton();
            mainPWAGroup.Items.Add(clearAllButton);
            clearAllButton.Label = "Clear";
            clearAllButton.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
            clearAllButton.SuperTip = "Clear Highlights";
            clearAllButton.ShowImage = true;
            clearAllButton.Image = MainRibbonMenuUtil.LoadImageFromResource("clearhighlights.png");
            clearAllButton.Click += CbClearHighlighs;
            clearAllButton.KeyTip = "";
            _documentButtons.Add(clearAllButton);
        }

        void CbClearHighlighs(object sender, RibbonControlEventArgs e) {
            AddInShared.ClearAllHighlights();
        }

        void CbWordCloud(object sender, RibbonControlEventArgs e) {
            AddInShared.RunWordCloud();
        }

        void CbFeedback(object sender, RibbonControlEventArgs e) {
            // Opens the feedback page in the system's default browser.
            Process.Start("https://www.writing-help.example/en/Appclick/Office/Home/Contact?queryType=Office%20Feedback");
        }

        void CbSettings(object sender, RibbonControlEventArgs e) {
            AddInShared.ShowSettingsDialog(AddInShared.CreateSettingsViewModel());
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
                // The null-conditional check covers the close handlers, which set AddInShared to
                // null after disposing it.
                AddInShared?.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.tab1 = this.Factory.CreateRibbonTab();
            this.mainTab = this.Factory.CreateRibbonTab();
            this._groupCore = this.Factory.CreateRibbonGroup();
            this._groupRepeats = this.Factory.CreateRibbonGroup();
            this._groupStructure = this.Factory.CreateRibbonGroup();
            this._groupReadability = this.Factory.CreateRibbonGroup();
            this._groupConsistency = this.Factory.CreateRibbonGroup();
            this._groupFiction = this.Factory.CreateRibbonGroup();
            this._groupHouse = this.Factory.CreateRibbonGroup();
            this._groupPlagiarism = this.Factory.CreateRibbonGroup();
            this.mainPWAGroup = this.Factory.CreateRibbonGroup();
            this._groupHomePwa = this.Factory.CreateRibbonGroup();
            this.tab1.SuspendLayout();
            this.mainTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab1
            // 
            this.tab1.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tab1.Label = "TabAddIns";
            this.tab1.Name = "tab1";
            // 
            // mainTab
            // 
            this.mainTab.Groups.Add(this._groupCore);
            this.mainTab.Groups.Add(this._groupRepeats);
            this.mainTab.Groups.Add(this._groupStructure);
            this.mainTab.Groups.Add(this._groupReadability);
            this.mainTab.Groups.Add(this._groupConsistency);
            this.mainTab.Groups.Add(this._groupFiction);
            this.mainTab.Groups.Add(this._groupHouse);
            this.mainTab.Groups.Add(this._groupPlagiarism);
            this.mainTab.Groups.Add(this.mainPWAGroup);
            this.mainTab.Label = "TelroRia";
            this.mainTab.Name = "mainTab";
            // 
            // _groupCore
            // 
            this._groupCore.Label = "Core";
            this._groupCore.Name = "_groupCore";
            // 
            // _groupRepeats
            // 
            this._groupRepeats.Label = "Repeats";
            this._groupRepeats.Name = "_groupRepeats";
            // 
            // _groupStructure
            // 
            this._groupStructure.Label = "Structure";
            this._groupStructure.Name = "_groupStructure";
            // 
            // _groupReadability
            // 
            this._groupReadability.Label = "Readability";
            this._groupReadability.Name = "_groupReadability";
            // 
            // _groupConsistency
            // 
            this._groupConsistency.Label = "Consistency";
            this._groupConsistency.Name = "_groupConsistency";
            // 
            // _groupFiction
            // 
            this._groupFiction.Label = "Fiction";
            this._groupFiction.Name = "_groupFiction";
            // 
            // _groupHouse
            // 
            this._groupHouse.Label = "House";
            this._groupHouse.Name = "_groupHouse";
            // 
            // _groupPlagiarism
            // 
            this._groupPlagiarism.Label = "Plagiarism";
            this._groupPlagiarism.Name = "_groupPlagiarism";
            // 
            // mainPWAGroup
            // 
            this.mainPWAGroup.Name = "mainPWAGroup";
            // 
            // _groupHomePwa
            // 
            this._groupHomePwa.Name = "_groupHomePwa";
            // 
            // MainRibbon
            // 
            this.Name = "MainRibbon";
            this.RibbonType = "Microsoft.Word.Document";
            this.Tabs.Add(this.tab1);
            this.Tabs.Add(this.mainTab);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.MainRibbon_Load);
            this.tab1.ResumeLayout(false);
            this.tab1.PerformLayout();
            this.mainTab.ResumeLayout(false);
            this.mainTab.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        internal RibbonTab tab1;
        internal RibbonGroup mainPWAGroup;
        internal RibbonTab mainTab;
        /// <summary>
        /// Created at runtime by AddRealtimeButtonToHomeTab, not by the designer.
        /// </summary>
        RibbonTab MyTabHome;
        internal RibbonGroup _groupCore;
        internal RibbonGroup _groupRepeats;
        internal RibbonGroup _groupStructure;
        internal RibbonGroup _groupReadability;
        internal RibbonGroup _groupConsistency;
        internal RibbonGroup _groupFiction;
        internal RibbonGroup _groupHouse;
        internal RibbonGroup _groupPlagiarism;
        internal RibbonGroup _groupHomePwa;

        void MainRibbon_Close(object sender, EventArgs e) {
            AddInShared.Dispose();
            AddInShared = null;

            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        
        private void InitRibbonGroups() {
            // Keys must match the group names used by the menu-item list; any other name falls
            // back to mainPWAGroup.
            ribbonGroups = new Dictionary<string, RibbonGroup>() {
                    { "Core", _groupCore },
                    { "Repeats", _groupRepeats },
                    { "Structure", _groupStructure },
                    { "Readability", _groupReadability },
                    { "Consistency", _groupConsistency },
                    { "Fiction", _groupFiction },
                    { "House", _groupHouse },
                    { "Plagiarism", _groupPlagiarism }
                };
        }

        private RibbonGroup GetRibbonGroup(string name) {
            // Returns the named group, or mainPWAGroup for an unknown name, e.g. "Core" gives
            // _groupCore and "Other" gives mainPWAGroup.
            return !ribbonGroups.ContainsKey(name) ? mainPWAGroup : ribbonGroups[name];
        }
    }
}
