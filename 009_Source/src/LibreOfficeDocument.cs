/*
 * Wraps a LibreOffice document reached through IAccessible2, splitting it into paragraphs and
 * tracking which one holds the caret. The caret range is found lazily by scanning the paragraphs,
 * is then replaced directly by caret-move events, and is disposed with the document.
 */
using AutomationCommon;
using Windows.Win32.Foundation;
using ManagedIAccessible2;
using System.Collections.Generic;
using Accessibility;
using Windows.Win32;
using Windows.Win32.UI.Accessibility;

#nullable enable

namespace IA2Text
{
    internal partial class LibreOfficeDocument : IA2Document
    {
        /// <summary>
        /// Cached caret range. It stays null until the first lookup or caret event, and is cleared
        /// on dispose.
        /// </summary>
        private CaretRange? _caretRange;

        internal LibreOfficeDocument(Accessible2 editor, IA2Application application)
            : base(editor, application)
        {
        }

        protected override IEnumerable<IA2Paragraph> GetParagraphs()
        {
            var po = new LibreOfficeParagraphExtractor(this);
            return po.GetParagraphs();
        }

        protected override IA2Range GetCaretRangeCore()
        {
            // A null search result is stored as null, so the next call scans the paragraphs again.
            return this._caretRange ?? (this._caretRange = FindCaretRange());
        }

        protected override void OnCaretMoved(HWND hwnd, int idObject, int idChild)
        {
            var at = AccessibleTextFromEvent(hwnd, idObject, idChild);
            if (at is not null)
            {
                // A negative caret offset means this object lacks the caret, so the event is
                // dropped before the base handler. When no text object resolves, the cache is kept
                // and the base still runs.
                if (at.CaretOffset >= 0)
                {
                    _caretRange = new CaretRange(at, this);
                }
                else
                    return;
            }
            base.OnCaretMoved(hwnd, idObject, idChild);
        }

        protected override void DisposeCore()
        {
            _caretRange?.Dispose();
            _caretRange = null;
            base.DisposeCore();
        }

        private CaretRange? FindCaretRange()
        {
            foreach (var paragraph in Paragraphs)
            {
                // Every paragraph except the returned one is disposed, including when reading its
                // caret offset throws. The returned one stays alive because its text object is
                // handed to the CaretRange.
                var dispose = true;
                try
                {
                    AccessibleText? accText;
                    if ((accText = paragraph.Accessible).CaretOffset >= 0)
                    {
                        var cr = new CaretRange(accText, this);
                        dispose = false;
                        return cr;
                    }
                }
                finally
                {
                    if (dispose)
                    {
                        paragraph.Dispose();
                    }
                }
            }
            return null;
        }

        protected AccessibleText? AccessibleTextFromEvent(HWND hwnd, int idObject, int idChild)
        {
            // Yields null when the call fails or the object exposes no text interface.
            var r = PInvoke.AccessibleObjectFromEvent(hwnd, (uint)idObject, (uint)idChild, out IAccessible ia, out _);

            if (r == HRESULT.S_OK)
            {
                var at = AccessibleText.FromIAccessible(ia);
                if (at is not null)
                    return at;
            }
            return null;
        }
    }
}
