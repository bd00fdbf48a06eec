/*
 * Connects the shared add-in base to Outlook, where the context callback yields either an
 * Inspector (a separate message window) or an Explorer (the main window, possibly with an inline
 * reply open). GetMyDocument turns that context into a wrapped Word document, and text extraction,
 * the highlight overlay and the overlaid native window all build on it. A timer tick polls the
 * editor's selection start and content length and forwards changes to
 * Application_WindowSelectionChange. The context object itself is the task pane key, so each
 * Outlook window keeps its own pane and overlay.
 */
using ManagedOffice;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools;
using BrideDor.ApplicationShared;
using BrideDor.OfficeObjectWrappers;
using BrideDor.OfficeObjectWrappers.OutlookSpecific;
using SyneDex.Forms;
using SyneDex.ManagedObjects;
using MelmeFen;
using MelmeFen.HighlightsOverlay;
using MelmeFen.TextPositionMaps;
using MelmeFen.Utils;
using MelmeFen.ViewModels.Interfaces;
using System;
using System.IO;
using Outlook = Microsoft.Office.Interop.Outlook;
using Word = Microsoft.Office.Interop.Word;
using Windows = Microsoft.Office.Interop.Word.Windows;

namespace SyneDex
{
    /// <summary>
    /// The Outlook AddIn class
    /// </summary>
    public class OutlookAddIn : AddInBase<object>
    {

        protected override ManagedOffice.ManagedObject GetTaskPaneParent(IOverlaidWindow window)
        {
            // Any context that is not an Inspector is treated as an Explorer, so the pane is
            // parented to the main window in that case.
            var inspector = _context() as Outlook.Inspector;

            if (inspector != null)
            {
                return new ManagedInspector(inspector);
            }
            else
            {
                var explorer = _context() as Outlook.Explorer;
                return new ManagedExplorer(explorer);
            }
        }

        /// <summary>
        /// Wrap an Office doc into a parent wrapper
        /// </summary>
        /// <param name="activeDoc"></param>
        /// <returns></returns>
        protected override ManagedWindow GetWindowFromDoc(ManagedDocument activeDoc)
        {
            // Outlook windows come from GetOfficeWindowForDocumentInternal instead, so no window
            // is derived from a document here.
            return null;
        }

        #region ctor
        /// <summary>
        /// Default constructor
        /// </summary>
        public OutlookAddIn(CustomTaskPaneCollection taskPanes, Func<Object> context)
            : base(taskPanes)
        {
            // Starting at -1 means the first tick that reads a real content end sees a different
            // length and reports a selection change.
            _messageLength = -1;

            _context = context;

        }
        #endregion

        protected override Word.Selection GetSelection()
        {
            // Outlook has no single Word selection to return here; the timer tick reads the
            // selection from the editor's own Word application instead.
            return null;
        }

        /// <summary>
        /// Gets the active document
        /// </summary>
        /// <returns></returns>
        protected override ManagedDocument GetActiveDoc()
        {
            return GetMyDocument();
        }

        /// <summary>
        /// Creates the highlight overlay
        /// </summary>
        protected override void CreateHighlightOverlay()
        {
            // The wrapper is disposed after Create, and the overlay is looked up by the context
            // key, not by the document object.
            using (ManagedDocument doc = GetActiveDoc())
            {
                if (doc != null)
                {
                    _taskPaneManager.HighlightsOverlayByDocument(GetTaskPaneKey(doc), doc).Create();
                }
            }
        }

        /// <summary>
        /// Handles the Tick event of the selectionChangedTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        [System.Security.SecurityCritical]
        protected override void SelectionChangedTimer_Tick(object sender, EventArgs e)
        {
            if (_summary2nWin != null)
            {
                // Passing zero as the insert-after handle together with the no-size and no-move
                // flags leaves position and size untouched, so only the z-order of the summary
                // window can change on each tick.
                WindowsApi.SetWindowPos(_summary2nWin.Hwnd, 0, 0, 0, 0, 0, WindowsApi.SWP_NOSIZE | WindowsApi.SWP_NOMOVE);
            }
            // The busy flag makes an overlapping tick return at once instead of running a second
            // COM query while one is in progress.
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
                var inspector = _context() as Outlook.Inspector;
                if (inspector != null)
                {
                    Object currentItem = inspector.CurrentItem;
                    if (currentItem != null)
                    {
                        if (currentItem is MailItem)
                        {
                            if (currentItem is MailItem)
                            {
                                Word.Document wdoc = inspector.WordEditor as Word.Document;
                                int length = -1;
                                using (var doc = new ManagedOffice.ManagedDocument(wdoc, true, ""))
                                using (var dr = doc.Content)
                                {
                                    // The content range end serves as the message length, so
                                    // typing that leaves the caret in place still counts as a
                                    // change.
                                    length = dr.End;
                                }
                                using (var wapp = new ManagedApplication(wdoc.Application, true, ""))
                                using (var sel = wapp.Selection)
                                {
                                    if (sel != null)
                                    {
                                        var newStart = sel.Range.Start;
                                        // A change is reported only when the caret start or the
                                        // content length differs from the previous tick, e.g.
                                        // start 10 to 12 or length 500 to 501.
                                        if (_selectionStart != newStart || length != _messageLength)
                                        {
                                            _selectionStart = newStart;
                                            _messageLength = length;
                                            Application_WindowSelectionChange(sel);
                                        }
                                    }
                                }
                            }
                        }
                        // The current item is released explicitly so that each tick does not keep
                        // another COM reference alive.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(currentItem);
                        currentItem = null;
                    }
                    inspector = null;
                }
                else
                {
                    var explorer = _context() as Outlook.Explorer;
                    // The Explorer branch reports the inline reply's selection on every tick,
                    // without the start and length comparison used for inspectors.
                    var misGen = (explorer != null) ? explorer.ActiveInlineResponseWordEditor : null;
                    if (misGen != null)
                    {
                        using (var app = new ManagedApplication(misGen.Application))
                        using (var sel = app.Selection)
                        {
                            if (sel != null)
                            {
                                Application_WindowSelectionChange(sel);
                            }
                        }
                    }
                }
            }
            catch (System.Exception exception)
            {
                // Only the first exception is logged, so a fault that repeats on every tick does
                // not flood the log.
                if (!_tmrIsExceptionLogged)
                {
                    _tmrIsExceptionLogged = true;
                    ExceptionUtils.LogException(exception);
                }
            }
            _tmrBusy = false;
        }

        /// <summary>
        /// Extracts all the text from the document
        /// </summary>
        /// <returns></returns>
        protected override string GetAllText(bool isCheckOnly, out string predominantLanguage)
        {
            bool isInline;
            var document = GetMyDocument(_context(), out isInline);
            // An absent document yields an empty string for both the text and the language.
            predominantLanguage = "";
            if (document == null)
            {
                return "";
            }            
            using (var outlookSelectionWrapper = new OutlookSelectionWrapper(document, new DummyProgress(), null, SelectionMode.All, false))
            using (var tpm = outlookSelectionWrapper.GetText(new DummyProgress(), System.Threading.CancellationToken.None, false))
            {
                // A null text map or null text still returns an empty string, but in that case the
                // language comes back null rather than empty.
                string txt = tpm == null ? null : tpm.Text;
                if (txt == null)
                {
                    txt = "";
                }
                predominantLanguage = tpm == null ? null : tpm.PredominantLanguage;
                return txt;
            }
        }

        /// <summary>
        /// Wrapper for the InlineResponse doc or the normal outlook editor
        /// </summary>
        /// <returns></returns>
        public ManagedDocument GetMyDocument()
        {
            bool isInline;
            var ret = GetMyDocument(out isInline);
            return ret;
        }

        private ManagedDocument GetMyDocument(out bool isInline)
        {
            return GetMyDocument(_context(), out isInline);
        }

        /// <summary>
        /// Wrapper for the InlineResponse doc or the normal outlook editor
        /// </summary>
        /// <returns></returns>
        public ManagedDocument GetMyDocument(object context, out bool isInline)
        {
            ManagedDocument document = null;

            // undocumented ActiveInlineResponse, Outlook 2013 and later
            var explorer = context as Outlook.Explorer;
            // The first two characters of the host version string are parsed, e.g. "16.0..." gives
            // 16, and only values above 14 try the inline reply editor.
            if (int.Parse(Globals.ThisAddIn.Application.Version.Substring(0, 2)) > 14 && explorer != null)
            {
                try
                {
                    document = new ManagedDocument(explorer.ActiveInlineResponseWordEditor, true);
                    isInline = true;
                    return document;
                }
                catch (System.Exception ex)
                {
                    // If wrapping the inline editor throws, the error is logged and the method
                    // falls through to the inspector path.
                    document = null;
                    ExceptionUtils.LogException(ex);
                }
            }

            var inspector = context as Outlook.Inspector;
            if (inspector == null)
            {
                // A context that is neither a usable Explorer nor an Inspector falls back to the
                // application's active inspector.
                inspector = Globals.ThisAddIn.Application.ActiveInspector();
            }
            if (inspector != null)
            {
                document = new ManagedDocument(inspector.WordEditor, true);
            }
            // Reaching this point always reports a non-inline document, or null when no inspector
            // exists.
            isInline = false;
            return document;
        }

        protected override object GetTaskPaneKey(ManagedDocument doc)
        {
            // The document is ignored; the Outlook window context is the key, so one window maps
            // to one pane and overlay.
            return _context();
        }

        /// <summary>
        /// Get the window that can be overlaid
        /// </summary>
        /// <returns></returns>
        protected override IOverlaidWindow GetOfficeWindowForDocumentInternal()
        {
            bool isInline;
            var document = GetMyDocument(out isInline);
            // The getter is run later by the native window, so it reads the active Word window
            // each time instead of holding one.
            Func<ManagedWindow> windowGetter =
                () =>
                {
                    using (var windows = document.Windows)
                    {
                        if (windows != null)
                        {
                            // Word window collections are 1-based, so the loop runs from 1 to
                            // Count inclusive and returns the first active window.
                            for (int i = 1; i <= windows.Count; ++i)
                            {
                                var win = windows[i];

                                if (win.Active)
                                {
                                    return win;
                                }
                            }
                        }
                    }
                    // No active window, or no window collection, yields null.
                    return null;
                };
            IOverlaidWindow retWin;            
            // The native window type matches the editor that GetMyDocument chose: inline replies
            // are tied to the Explorer, separate editors to the Inspector.
            if (isInline)
            {
                retWin = new OutlookInlineNativeWindow(windowGetter, WindowsApi.GetScalingFactorF(), _context() as Outlook.Explorer);
            }
            else
            {
                retWin = new OutlookNativeWindow(windowGetter, WindowsApi.GetScalingFactorF(), _context() as Outlook.Inspector);
            }
            return retWin;

        }

        /// <summary>
        /// Outlook has its own selection wrapper for now
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        protected override ISelectionWrapper GetSelectionWrapper(ManagedOffice.ManagedDocument document, MelmeFen.ViewModels.Interfaces.IProgress progress, HighlightOverlay highlighter, MelmeFen.TextPositionMaps.SelectionMode selMode, System.Threading.CancellationToken ct)
        {
            // The wrapper always gets SelectionMode.All and a false final flag, whatever selMode
            // is passed.
            return new OutlookSelectionWrapper(document, progress, highlighter, SelectionMode.All, false);
        }

        protected override bool CanScrollIntoView()
        {
            // Scrolling into view is reported as unsupported for Outlook editors.
            return false;
        }
    }
}
