/*
 * Extracts document text as a text position map, according to a selection mode fixed at
 * construction. Every mode except All reads its text once in the constructor and returns that
 * snapshot from every later GetText call, so later selection changes do not affect it. All mode
 * reads the whole content again on each call. TrackRevisions is bypassed in plain-text mode, and
 * COM failures there and in RestoreDocViewState are swallowed. Dispose releases only the snapshot.
 */
using ManagedOffice;
using MelmeFen.TextPositionMaps;
using MelmeFen.ViewModels;
using MelmeFen.ViewModels.Interfaces;
using System;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Threading;
using Word = Microsoft.Office.Interop.Word;

namespace SyneDex
{
    public partial class OutlookSelectionWrapper : ISelectionWrapper
    {
        private readonly SelectionMode _mode;
        private readonly bool _plainText;
        /// <summary>
        /// The snapshot is owned by this object and released in Dispose.
        /// </summary>
        private readonly ITextPositionMap _prebuilt;
        private readonly bool _useHighlightOverlay;

        private readonly Word.WdRevisionsView _stateRevisionsView;
        private readonly Word.WdRevisionsMarkup _stateRevisionsFilterMarkup = Word.WdRevisionsMarkup.wdRevisionsMarkupSimple;
        private readonly bool _docViewStateSaved;

        /// <summary>
        /// Text in every language is included.
        /// </summary>
        private readonly LanguageFilter _languageFilter = LanguageFilter.All;

        public OutlookSelectionWrapper(ManagedDocument doc, IProgress progress, SelectionMode mode = SelectionMode.All, bool plainText = false)
        {
            _useHighlightOverlay = true;
            _plainText = plainText;
            _activeDoc = doc;
            _mode = mode;

            // _prebuilt is still null at this point, so GetText runs its switch to take the
            // snapshot. Modes other than All need a non-null progress, because their branches call
            // progress.UpdateStatus.
            if (_mode != SelectionMode.All)
            {
                _prebuilt = GetText(progress);
            }
        }

        public int GetStartPos()
        {
            using (var app = _activeDoc.Application)
            using (var selection = app.Selection)
            {
                return selection.Start;
            }
        }

        public ITextPositionMap GetText(IProgress progress, CancellationToken ct = default, bool isCheckOnly = false)
        {
            // Once a snapshot exists, progress, ct and isCheckOnly are all ignored.
            if (_prebuilt != null)
            {
                return _prebuilt;
            }

            using (var app = _activeDoc.Application)
            using (var selection = app.Selection)
            {
                switch (_mode)
                {
                    // Only All mode passes no progress callback and sets the three trailing flags,
                    // so progress may be null in this mode.
                    case SelectionMode.All:

                        using (var range = _activeDoc.Content)
                        {
                            return WordUtils.GetText(_activeDoc, range, null, _languageFilter, false, false, ct, true, true, true);
                        }

                    case SelectionMode.Selection:
                        using (var range = selection.Range)
                        {
                            return WordUtils.GetText(_activeDoc, range, progress.UpdateStatus, _languageFilter, false, false, ct);
                        }

                    // Only the first paragraph touched by the selection is read, even when the
                    // selection spans several paragraphs. Every COM object in the chain is
                    // disposed.
                    case SelectionMode.Paragraph:
                        using (var range = selection.Range)
                        using (var paragraph = range.Paragraphs)
                        using (var firstParagraph = paragraph.First)
                        using (var paragraphRange = firstParagraph.Range)
                        {
                            return WordUtils.GetText(_activeDoc, paragraphRange, progress.UpdateStatus, _languageFilter, false, false, ct);
                        }

                    // Reads the same range as All mode, but reports progress and leaves the
                    // trailing flags at their defaults.
                    case SelectionMode.Response:

                        using (var range = _activeDoc.Content)
                        {
                            return WordUtils.GetText(_activeDoc, range, progress.UpdateStatus, _languageFilter, false, false, ct);
                        }
                }
            }

            // Reached only for mode values outside the four cases above. The whole content is read
            // with one extra flag set.
            using (var range = _activeDoc.Content)
            {
                return WordUtils.GetText(_activeDoc, range, progress.UpdateStatus, _languageFilter, false, false, ct, true);
            }
        }

        public void MoveToStart()
        {
            using (var app = _activeDoc.Application)
            using (var selection = app.Selection)
            {
                // Moves the application's selection to the document's first line.
                selection.GoTo(Word.WdGoToItem.wdGoToLine, Word.WdGoToDirection.wdGoToFirst, System.Reflection.Missing.Value);
            }
        }

        /// <summary>
        /// In plain-text mode, reads return false and writes are ignored. A COM error reads as
        /// false, and a failed write is dropped.
        /// </summary>
        public bool TrackRevisions
        {
            get
            {
                if (_plainText)
                {
                    return false;
                }

                try
                {
                    return _activeDoc.TrackRevisions;
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                if (_plainText)
                {
                    return;
                }

                try
                {
                    _activeDoc.TrackRevisions = value;
                }
                catch
                {
                    // ignored
                }
            }
        }

        public bool ReadOnly => _activeDoc.ReadOnly;

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public void SaveDocViewState()
        {
        }

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public void RestoreDocViewState()
        {
            // Only when the flag is set are the stored markup and revisions view written back.
            // HandleProcessCorruptedStateExceptions lets the catch below also take corrupted-state
            // exceptions.
            if (_docViewStateSaved)
            {
                try
                {
                    using (var activeWindow = _activeDoc.ActiveWindow)
                    using (var view = activeWindow.View)
                    using (var revisionsFilter = view.RevisionsFilter)
                    {
                        revisionsFilter.Markup = _stateRevisionsFilterMarkup;
                        view.RevisionsView = _stateRevisionsView;
                    }

                    return;
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// _activeDoc is not disposed here, so it stays owned by the caller.
        /// </summary>
        public void Dispose()
        {
            _prebuilt?.Dispose();
        }
    }
}
