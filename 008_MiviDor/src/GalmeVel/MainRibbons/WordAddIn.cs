/*
 * Connects the shared add-in base to Word. It supplies the active document, its window, its
 * selection and its text map, and it keys each task pane by the document's COM identity pointer. A
 * polling timer compares the caret position, the current paragraph end and the document end with
 * the values stored in the document's analysis view model. When any of the three changes, it
 * updates the view model and raises the selection-change handling. Most ManagedOffice wrappers
 * created here are disposed with using blocks or finally.
 */
using ManagedOffice;
using BrideDor.ApplicationShared;
using BrideDor.Messages;
using BrideDor.ViewModels;
using MelmeFen.HighlightsOverlay;
using MelmeFen.TextPositionMaps;
using MelmeFen.Utils;
using MelmeFen.ViewModels;
using MelmeFen.ViewModels.Interfaces;
using EvleLio.Settings;
using MiviDor;
using MiviDor.MainRibbons;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Office.Interop.Word;
using Selection2 = Microsoft.Office.Interop.Word.Selection;

namespace GalmeVel.MainRibbons
{
    /// <summary>
    /// The IntPtr type argument is the task pane key type, and GetTaskPaneKey produces it for each
    /// document.
    /// </summary>
    public class WordAddIn : AddInBase<IntPtr>
    {
        protected override bool CanScrollIntoView()
        {
            return true;
        }

        /// <summary>
        /// If this is Outlook return true
        /// </summary>
        protected override bool IsOutlook => false;

        /// <summary>
        /// Return task pane key
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        protected override IntPtr GetTaskPaneKey(ManagedDocument doc)
        {
            Document document = doc.ManagedObject;
            if (document != null)
            {
                // Access is verified through TaskRunner before the COM object is touched.
                TaskRunner.Instance.VerifyAccess();
                // GetIUnknownForObject adds a reference and the next line releases it, so the
                // count stays balanced. The pointer is kept only as an identity value, and the
                // IUnknown pointer is the same for every wrapper of the same document.
                IntPtr ptr = Marshal.GetIUnknownForObject(document);
                Marshal.Release(ptr);
                return ptr;
            }

            // IntPtr.Zero stands for "no document" when the wrapper holds no Word document.
            return IntPtr.Zero;
        }

        /// <summary>
        /// Return the window for overlay
        /// </summary>
        protected override IOverlaidWindow GetOfficeWindowForDocumentInternal()
        {
            var doc = GetActiveDoc();
            // The window is looked up again each time the delegate runs. Any COM exception, for
            // example after the window has closed, is turned into a null result.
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
            });
        }

        /// <summary>
        /// Create a Word selection wrapper
        /// </summary>
        /// <param name="document"></param>
        /// <param name="progress"></param>
        /// <param name="selMode"></param>
        /// <param name="ct"></param>
        /// <returns></returns>
        protected override ISelectionWrapper GetSelectionWrapper(
            ManagedDocument document,
            IProgress progress,
            SelectionMode selMode,
            CancellationToken ct)
        {
            // The wrapper covers text in all languages, and the caller supplies the selection
            // mode.
            return new WordSelectionWrapper(document, LanguageFilter.AllLanguages, ct, progress, selMode);
        }

        /// <summary>
        /// Return active doc
        /// </summary>
        /// <returns></returns>
        protected override ManagedDocument GetActiveDoc()
        {
            // GetAllText checks this result for null before using it.
            return ManagedDocument.FromApplication(Globals.ThisAddIn.Application);
        }

        /// <summary>
        /// Get all text
        /// </summary>
        /// <param name="isCheckOnly"></param>
        /// <param name="progress"></param>
        /// <param name="ct"></param>
        /// <returns></returns>
        protected override ITextPositionMap GetAllText(
            bool isCheckOnly,
            IProgress progress = null,
            CancellationToken ct = default)
        {
            // The document is disposed in the finally block, whether GetText returns a value or
            // throws.
            ManagedDocument doc = GetActiveDoc();
            try
            {
                if (doc != null)
                {
                    SelectionMode selMode = WordUtils.GetSelectionMode(doc);
                    using (var selectionWrapper = new WordSelectionWrapper(doc, LanguageFilter.AllLanguages, ct, progress, selMode))
                    {
                        // The wrapper gets the caller's progress as passed, which may be null, but
                        // GetText always gets a non-null progress because DummyProgress stands in.
                        return selectionWrapper.GetText(progress ?? new DummyProgress(), ct, isCheckOnly);
                    }
                }
            }
            finally
            {
                doc?.Dispose();
            }

            // This is reached only when there is no active document.
            return null;
        }

        /// <summary>
        /// Get task pane parent
        /// </summary>
        /// <param name="window"></param>
        /// <returns></returns>
        protected override ManagedObject GetTaskPaneParent(IOverlaidWindow window)
        {
            // The cast throws InvalidCastException if the overlaid window does not wrap a
            // ManagedWindow.
            return (ManagedWindow)window.Window;
        }

        /// <summary>
        /// Return native window
        /// </summary>
        /// <param name="activeDoc"></param>
        /// <returns></returns>
        protected override ManagedWindow GetWindowFromDoc(ManagedDocument activeDoc)
        {
            // When no document is active, the result is null.
            return activeDoc?.ActiveWindow;
        }

        /// <summary>
        /// Get Word Selection object
        /// </summary>
        /// <returns></returns>
        protected override Selection2 GetSelection()
        {
            // This returns the raw interop selection without any ManagedOffice wrapper.
            return Globals.ThisAddIn.Application.Selection;
        }

        /// <summary>
        /// Create the PopUpHighlightOverview.  The point is if you delete the tab in settings, there are no highlights.  This method will force the creation of one.
        /// </summary>
        protected override void CreateHighlightOverlay()
        {
            // The key is built the same way as every other task pane lookup, so the overlay
            // created belongs to the active document's pane.
            using (ManagedDocument doc = new ManagedDocument(Globals.ThisAddIn.Application.ActiveDocument, true, ""))
            {
                ((HighlightOverlayBase)_taskPaneManager.HighlightsOverlayByDocument(GetTaskPaneKey(doc))).Create();
            }
        }

        /// <summary>
        /// Occurs whenever the timer interval elapses.
        /// </summary>
        /// <remarks>If the selection has changed, SelectionChanged(Range) is called.  Also checks the <see cref="AnalysisViewModel"/>  to see if the selection has change as well.</remarks>
        protected override void SelectionChangedTimer_Tick(object sender, EventArgs e)
        {
            // Ticks are ignored while no document is open.
            if (!IsDocumentOpen)
                return;
            // The lock makes the check and set of _tmrBusy one step, so a tick that overlaps a
            // running one returns at once. The flag is cleared in finally without the lock.
            lock (_selectionChangedTimer)
            {
                if (_tmrBusy)
                    return;
                _tmrBusy = true;
            }

            try
            {
                using (ManagedDocument doc = ManagedDocument.FromApplication(Globals.ThisAddIn.Application))
                {
                    // Early returns inside the try still reach the finally, so _tmrBusy is always
                    // reset.
                    if (doc == null)
                        return;

                    AnalysisViewModel viewModel = GetAnalysisViewModel(doc);
                    if (viewModel == null || !viewModel.SelectionChangeTracking)
                        return;

                    using (ManagedWindow win = doc.ActiveWindow)
                    {
                        if (win == null)
                            return;

                        using (ManagedSelection sel = win.Selection)
                        {
                            // -1 marks "no selection" for both values. Changing from a real
                            // position to no selection therefore still counts as a change.
                            int curStart = -1;
                            int curParaEnd = -1;
                            
                            if (sel != null)
                            {
                                curStart = sel.Start;

                                // The view model computes the paragraph end. If it throws, the end
                                // of the first paragraph of the selection is used instead.
                                try
                                {
                                    curParaEnd = viewModel.GetCurrentParagraphEnd(doc);
                                }
                                catch
                                {
                                    using (var paras = sel.Paragraphs)
                                    {
                                        using (var para = paras.First)
                                        {
                                            if (para != null)
                                            {
                                                using (var rng = para.Range)
                                                {
                                                    curParaEnd = rng.End;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            int curDocEnd;
                            // The document end is read from the full content range on every tick.
                            using (var rng = doc.Content)
                            {
                                curDocEnd = rng.End;
                            }

                            int tmpStart = viewModel.SelectionStart;
                            int tmpParaEnd = viewModel.CurrentParagraphEnd;
                            int tmpDocEnd = viewModel.DocumentEnd;

                            // Any one of the three values differing is enough to trigger an
                            // update. For example, typing five characters moves the start from 100
                            // to 105, the paragraph end from 120 to 125 and the document end from
                            // 500 to 505. All three are stored, and the handler runs once. An idle
                            // caret triggers nothing.
                            if (curStart != tmpStart || curParaEnd != tmpParaEnd || curDocEnd != tmpDocEnd)
                            {
                                viewModel.SelectionStart = curStart;
                                viewModel.CurrentParagraphEnd = curParaEnd;
                                viewModel.DocumentEnd = curDocEnd;

                                // The stored values are updated before the handler runs, so the
                                // handler sees the new positions in the view model.
                                Application_WindowSelectionChange(sel);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                _tmrBusy = false;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="taskPanes"></param>
        public WordAddIn(Microsoft.Office.Tools.CustomTaskPaneCollection taskPanes) : base(taskPanes)
        {
            // Subscribes this instance to login requests sent through the default MvvmLight
            // messenger.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<LoginRequestedMessage>(this, OnLoginRequested);
        }

        /// <summary>
        /// Remove orphaned task pane
        /// </summary>
        public override void RemoveOrphanedTaskPanes()
        {
            // Remove orphaned task panes     
            base.RemoveOrphanedTaskPanes();
            // One key is collected for each open document. A wrapper can be disposed right after
            // its key is taken because the key is only an identity value.
            List<IntPtr> docList = new List<IntPtr>();
            using (ManagedDocuments docs = new ManagedDocuments(Globals.ThisAddIn.Application.Documents))
            {
                foreach (var doc in docs)
                {
                    IntPtr key = GetTaskPaneKey(doc);
                    docList.Add(key);
                    doc.Dispose();
                }
            }            
            // The manager receives the keys of the open documents, and task panes whose key is not
            // among them are the ones removed.
            _taskPaneManager.RemoveTaskPanesWithoutDocument(docList);
        }

        /// <summary>
        /// Get the width for the Word task panes
        /// </summary>
        /// <param name="userSettings"></param>
        /// <returns></returns>
        public override int GetTaskPaneWidth(UserSettings userSettings)
        {
            // Word keeps its own pane width setting, separate from the other hosts.
            return userSettings.TaskPaneWordWidth;
        }
        
        /// <summary>
        /// Set the width of the Word task pane
        /// </summary>
        /// <param name="userSettings"></param>
        /// <param name="value"></param>
        public override void SetTaskPaneWidth(UserSettings userSettings, int value)
        {
            // The new width is written back to the Word-specific setting.
            userSettings.TaskPaneWordWidth = value;
        }
    }
}
