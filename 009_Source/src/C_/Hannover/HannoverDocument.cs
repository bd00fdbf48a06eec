/*
 * Provides paragraph and caret access for one accessible document, taking paragraphs from
 * HannoverParagraphExtractor and caching the caret range in _caretRange. The cache is filled
 * lazily by scanning paragraphs for a non-negative caret offset, replaced when a caret-moved event
 * yields a text object, and released on dispose.
 */
using Windows.Win32;
using Windows.Win32.Foundation;
using Accessibility;
using AutomationCommon;
using ManagedIAccessible2;
using PRITENOTextObjectModel;
using System.Collections.Generic;

namespace IA2Text
{
    internal partial class HannoverDocument : IA2Document
    {
        internal HannoverDocument(Accessible2 editor, IA2Application application) : base(editor, application)
        {
        }

        protected override IEnumerable<IA2Paragraph> GetParagraphs()
        {
            return new HannoverParagraphExtractor(this).GetParagraphs();
        }

        protected override IA2Range GetCaretRangeCore()
        {
            // A null scan result leaves the field null, so each call scans again until a caret is
            // found.
            return _caretRange ??= FindCaretRange();
        }

        protected override void OnCaretMoved(HWND hwnd, int idObject, int idChild)
        {
            if (AccessibleTextFromEvent(hwnd, idObject, idChild) is { } acc)
            {
                _caretRange = new CaretRange(acc, this);
            }

            base.OnCaretMoved(hwnd, idObject, idChild);
        }

        protected override void DisposeCore()
        {
            _caretRange?.Dispose();
            _caretRange = null;
            
            base.DisposeCore();
        }

        private CaretRange FindCaretRange()
        {
            foreach (var paragraph in Paragraphs)
            {
                // A paragraph without the caret, or whose offset read throws, is disposed; only
                // the one wrapped by the returned CaretRange stays alive.
                bool dispose = true;
                try
                {
                    if (paragraph.Accessible.CaretOffset >= 0)
                    {
                        var caretRange = new CaretRange(paragraph.Accessible, this);
                        dispose = false;
                        return caretRange;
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

        protected ManagedIAccessible2.AccessibleText AccessibleTextFromEvent(HWND hwnd, int idObject, int idChild)
        {
            // Negative ids keep their bit pattern through the uint cast, e.g. -8 becomes
            // 4294967288. A failed call or an object without text support yields null.
            if (PInvoke.AccessibleObjectFromEvent(hwnd, (uint)idObject, (uint)idChild, out var pacc, out _) == PInvoke.S_OK)
            {
                if (AccessibleText.FromIAccessible(pacc) is { } acc)
                {
                    return acc;
                }
            }
            return null;
        }
    }
}
