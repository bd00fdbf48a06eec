/*
 * Builds a text position map from a Word window, covering the whole document, the current
 * selection, or the first paragraph the selection touches. In any mode other than All, the map is
 * built once in the constructor and cached; later GetText calls return it, and Dispose releases
 * it. In All mode, each call reads the document live and builds a new map.
 */
using ManagedOffice;
using MelmeFen.TextPositionMaps;
using MelmeFen.ViewModels;
using MelmeFen.ViewModels.Interfaces;
using System;
using System.Threading;
using Windows.Win32;
using Windows.Win32.Media;
using Windows.Win32.System.Com;
using IMessageFilter = Windows.Win32.Media.Audio.IMessageFilter;
using SelectionMode = MelmeFen.TextPositionMaps.SelectionMode;

namespace MiviDor
{
    public partial class WordSelectionWrapper : ISelectionWrapper, IDisposable
    {
        private readonly LanguageFilter _languageFilter;
        private readonly SelectionMode _mode;
        /// <summary>
        /// Null in All mode, or when the constructor's COM read failed; in both cases GetText reads
        /// live.
        /// </summary>
        private readonly ITextPositionMap _prebuilt;

        public WordSelectionWrapper(ManagedWindow window, LanguageFilter languageFilter, CancellationToken ct, IProgress progress, SelectionMode mode = SelectionMode.All)
        {
            _window = window;
            _languageFilter = languageFilter;
            _mode = mode;

            try
            {
                if (_mode != SelectionMode.All)
                {
                    // Captures the selection as it is now, so later changes to the selection in
                    // Word do not change what GetText returns.
                    _prebuilt = GetText(progress, ct, false);
                }
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // No biggie, we're probably just at a popup that canceled selection, so it doesn't really make sense
                // to try to check anything at this point.
            }
        }
        public ITextPositionMap GetText(IProgress progress, CancellationToken ct, bool isCheckOnly = false)
        {
            // A null progress is replaced so that progress.UpdateStatus can be passed below
            // without null checks.
            progress ??= new DummyProgress();

            // we've already captured the map so just return it
            if(_prebuilt != null)
            {
                // The cached map ignores the isCheckOnly, ct and progress passed to this call.
                return _prebuilt;
            }

            using var selection = _window.Selection;
            using var doc = selection.Document;
            switch (_mode)
            {
                case SelectionMode.All:
                    using (var content = doc.Content)
                    {
                        // Only All mode honours isCheckOnly, switching to GetTextSimple over the
                        // full content range.
                        return isCheckOnly
                            ? (WordUtils.GetTextSimple(doc, content, progress.UpdateStatus, _languageFilter, false, false,
                                ct, true, true))
                            : WordUtils.GetText(doc, content, progress.UpdateStatus, _languageFilter, false, false, ct,
                                true);
                    }
                case SelectionMode.Selection:
                    using (var selectionRange = selection.Range)
                    {
                        return WordUtils.GetText(doc, selectionRange,
                            progress.UpdateStatus, _languageFilter, false, false, ct);
                    }
                case SelectionMode.Paragraph:
                    // Only the first paragraph is used, even when the selection spans several.
                    using (var selectionRange = selection.Range)
                    using (var paragraphs = selectionRange.Paragraphs)
                    using (var firstParagraph = paragraphs.First)
                    using (var paragraphRange = firstParagraph.Range)
                    {
                        return WordUtils.GetText(doc,
                            paragraphRange, progress.UpdateStatus, _languageFilter, false, false, ct);
                    }
                default:
                    // Thrown from the constructor too, since it catches only COMException.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Only the prebuilt map is held here; maps returned in All mode are not tracked, so
        /// disposing them is up to the caller.
        /// </summary>
        public void Dispose()
        {
            ((IDisposable)_prebuilt)?.Dispose(); // if we pre-built the text map we need to dispose of it
        }
    }
}
