/*
 * Adapts the shared add-in base to Word. Each document is keyed by its COM IUnknown pointer, which
 * ties task panes and highlight overlays to that document. Text, selection and windows are read
 * through the managed wrappers. A timer tick polls the active selection and compares selection
 * start, paragraph end and document end with the values cached on the analysis view model. When
 * any of them changes, it stores the new values and raises the selection-change handler. Task pane
 * width and goals panel height use the Word-specific user settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using ManagedOffice;
using BrideDor.ApplicationShared;
using BrideDor.Messages;
using MelmeFen.HighlightsOverlay;
using MelmeFen.TextPositionMaps;
using MelmeFen.Utils;
using MelmeFen.ViewModels;
using MelmeFen.ViewModels.Interfaces;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Office.Tools;
using Microsoft.Office.Interop.Word;
using EvleLio.Settings;
using MiviDor;
using MiviDor.MainRibbons;
using Documents = Microsoft.Office.Interop.Word.Documents;
using Application = Microsoft.Office.Interop.Word.Application;
using Document = Microsoft.Office.Interop.Word.Document;
using Window = Microsoft.Office.Interop.Word.Window;
using Selection = Microsoft.Office.Interop.Word.Selection;
using BrideDor.ViewModels;

namespace GalmeVel.MainRibbons
{
    public class WordAddIn : AddInBase<IntPtr>
    {
        protected override bool CanScrollIntoView()
        {
            return true;
        }

        protected override bool IsOutlook => false;

        protected override IntPtr GetTaskPaneKey(ManagedDocument doc)
        {
            var managedObject = doc.ManagedObject;

            if (managedObject != null)
            {
                // COM gives one object the same IUnknown pointer no matter which wrapper asks, so
                // each document gets one stable key.
                var iUnknownForObject = Marshal.GetIUnknownForObject(managedObject);
                // The reference added by GetIUnknownForObject is released at once, so the returned
                // pointer serves only as an identifier and is never dereferenced.
                Marshal.Release(iUnknownForObject);
                return iUnknownForObject;
            }

            // Every document without an underlying COM object shares IntPtr.Zero as its key.
            return IntPtr.Zero;
        }

        protected override IOverlaidWindow GetOfficeWindowForDocumentInternal()
        {
            var doc = GetActiveDoc();
            // Reading doc.ActiveWindow is deferred to whenever WordNativeWindow invokes the
            // delegate, and any exception there yields null instead of propagating.
            return new WordNativeWindow(() =>
                {
                    try
                    {
                        return doc.ActiveWindow;
                    }
                    catch (Exception)
                    {

                    }
                    return null;
                },  
                WindowsApi.GetScalingFactorF());
        }

        protected override ISelectionWrapper GetSelectionWrapper(ManagedDocument document, IProgress progress,
            SelectionMode selMode, CancellationToken ct)
        {
            // Always passes LanguageFilter.NoFilter, whatever the caller asked for.
            return new WordSelectionWrapper(document, LanguageFilter.NoFilter, ct, progress, selMode: selMode);
        }

        protected override ManagedDocument GetActiveDoc()
        {
            return ManagedDocument.FromApplication(Globals.ThisAddIn.Application);
        }

        protected override string GetAllText(bool isCheckOnly, out string predominantLanguage, IProgress progress = null, CancellationToken ct = default)
        {
            using (var doc = GetActiveDoc())
            {
                if (doc != null)
                {
                    // The selection mode is computed from the document itself and decides how the
                    // wrapper reads it.
                    var selectionMode = WordUtils.GetSelectionMode(doc);
                    using (var selectionWrapper = GetSelectionWrapper(doc, ct:ct, progress: progress, selMode: selectionMode))
                    {
                        // GetText receives a DummyProgress when progress is null, while the
                        // wrapper above was still built with the caller's value.
                        using (var textPositionMap = selectionWrapper.GetText(progress ?? new DummyProgress(), ct, isCheckOnly))
                        {
                            var result = textPositionMap.Text;
                            predominantLanguage = textPositionMap.PredominantLanguage;
                            return result;

                        }
                    }
                }
            }
            // With no active document, both the text and the language come back empty.
            predominantLanguage = "";
            return string.Empty;
        }

        /// <summary>
        /// The task pane is parented to the overlaid window's own Word window object.
        /// </summary>
        protected override ManagedObject GetTaskPaneParent(IOverlaidWindow window)
        {
            return window.Window;
        }

        protected override ManagedWindow GetWindowFromDoc(ManagedDocument activeDoc)
        {
            // Returns null when no document is active.
            return activeDoc?.ActiveWindow;
        }

        protected override Selection GetSelection()
        {
            return Globals.ThisAddIn.Application.Selection;
        }

        protected override void CreateHighlightOverlay()
        {
            using (var doc = new ManagedDocument(Globals.ThisAddIn.Application.ActiveDocument, true, ""))
            {
                // The overlay is looked up by the same IUnknown key as the task panes and is
                // created before the temporary document wrapper is disposed.
                _taskPaneManager.HighlightsOverlayByDocument(GetTaskPaneKey(doc), doc).Create();
            }
        }

        protected override void SelectionChangedTimer_Tick(object sender, EventArgs e)
        {
            if (IsDocumentOpen == false)
            {
                return;
            }

            // The lock covers only the check-and-set of _tmrBusy, so a tick that arrives while
            // another is still running returns at once. The finally block clears the flag on every
            // exit path, including the early returns.
            lock (_selectionChangedTimer)
            {
                if (_tmrBusy)
                {
                    return;
                }

                _tmrBusy = true;
            }

            try
            {
                using (var doc = ManagedDocument.FromApplication(Globals.ThisAddIn.Application))
                {
                    if (doc == null)
                    {
                        return;
                    }

                    var analysisViewModel = GetAnalysisViewModel(doc);
                    // Polling stops when the document has no analysis view model or when its
                    // selection tracking is off.
                    if (analysisViewModel == null || !analysisViewModel.SelectionChangeTracking)
                    {
                        return;
                    }

                    using (var window = doc.ActiveWindow)
                    {
                        if (window == null)
                        {
                            return;
                        }
                        using (var sel = window.Selection)
                        {
                            // -1 marks a missing selection or paragraph end, so a move from a real
                            // position to none still counts as a change.
                            int currentSelectionStart = -1, currentParagraphEnd = -1, currentDocumentEnd, oldSelectionStart, oldParagraphEnd, oldDocumentEnd;
                            if (sel != null)
                            {
                                currentSelectionStart = sel.Start;

                                try
                                {
                                    // The view model's paragraph end is preferred. If that call
                                    // throws, the end of the selection's first paragraph is read
                                    // from Word instead, and it stays -1 when there is no such
                                    // paragraph.
                                    currentParagraphEnd = analysisViewModel.GetCurrentParagraphEnd(doc);
                                }
                                catch
                                {
                                    using (var paragraphs = sel.Paragraphs)
                                    using (var paragraph = paragraphs.First)
                                    {
                                        if (paragraph != null)
                                        {
                                            using (var paragraphRange = paragraph.Range)
                                            {
                                                currentParagraphEnd = paragraphRange.End;
                                            }
                                        }
                                    }
                                }
                            }

                            using (var range = doc.Content)
                            {
                                currentDocumentEnd = range.End;
                            }

                            oldSelectionStart = analysisViewModel.SelectionStart;
                            oldParagraphEnd = analysisViewModel.CurrentParagraphEnd;
                            oldDocumentEnd = analysisViewModel.DocumentEnd;

                            // A change in any of the three values triggers the update. For
                            // example, typing a character at offset 10 in a paragraph ending at
                            // 50, in a document ending at 200, gives 11, 51 and 201. Storing the
                            // values before calling the handler makes them the old values on the
                            // next tick.
                            if (currentSelectionStart != oldSelectionStart || currentParagraphEnd != oldParagraphEnd || currentDocumentEnd != oldDocumentEnd)
                            {
                                analysisViewModel.SelectionStart = currentSelectionStart;
                                analysisViewModel.CurrentParagraphEnd = currentParagraphEnd;
                                analysisViewModel.DocumentEnd = currentDocumentEnd;
                                Application_WindowSelectionChange(sel);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // An exception ends this tick without effect, and a later tick tries again.
                return;
            }
            finally
            {
                _tmrBusy = false;
            }

        }
        public WordAddIn(CustomTaskPaneCollection taskPanes) : base(taskPanes)
        {
            // Registers this instance with the default MVVM Light messenger for login request
            // messages.
            Messenger.Default.Register<LoginRequestedMessage>(this, OnLoginRequested);
        }

        public override void RemoveOrphanedTaskPanes()
        {
            // The base cleanup runs first. Then the key of every open document is collected, and
            // each wrapper is disposed right after its key is taken.
            base.RemoveOrphanedTaskPanes();
            var activeDocs = new List<IntPtr>();
            using (var managedDocuments = new ManagedDocuments(Globals.ThisAddIn.Application.Documents))
            {
                foreach (var doc in managedDocuments)
                {
                    var key = GetTaskPaneKey(doc);
                    activeDocs.Add(key);
                    doc.Dispose();
                }
            }
            // The task pane manager receives the keys of the open documents so it can drop panes
            // whose document is gone.
            _taskPaneManager.RemoveTaskPanesWithoutDocument(activeDocs);
        }

        public override int GetTaskPaneWidth(UserSettings userSettings)
        {
            return userSettings.TaskPaneWordWidth;
        }

        public override void SetTaskPaneWidth(UserSettings userSettings, int value)
        {
            userSettings.TaskPaneWordWidth = value;
        }

        public override Nullable<double> GetGoalsPanelHeight(UserSettings userSettings)
        {
            // The goals panel height is nullable and is passed through unchanged, null included.
            return userSettings.GoalsPanelWordHeight;
        }

        public override void SetGoalsPanelHeight(UserSettings userSettings, Nullable<double> value)
        {
            userSettings.GoalsPanelWordHeight = value;
        }
    }
}
