/*
 * Caches the full text of a UIA text range as a string, so substrings can be read without more UIA
 * calls. The constructor takes a first snapshot. TryRefresh reads the range again and replaces the
 * cached text only when it differs, which calls the OnTextChanged hook for subclasses.
 */
using System.Runtime.InteropServices;
using UIAText.Utils;

namespace UIAText
{
    internal class VirtualDocument
    {

        private readonly UIARange _documentRange;

        private string _text;

        public VirtualDocument(UIARange documentRange)
        {
            _documentRange = documentRange;
            // If this first read fails, Text stays null and TryGetText returns false until a later
            // refresh succeeds.
            TryRefresh(out var _);
        }
        public string Text { get => _text; 
            private set
            {
                if (_text != value)
                {
                    _text = value;
                    OnTextChanged();
                }
            } }

        public bool TryRefresh(out bool changed)
        {

            if (TryGetDocumentText(out var value))
            {
                changed = value != Text;
                if (changed)
                {
                    Text = value;
                }
                return true;
            }
            else
            {
                changed = false;
                return false;
            }
        }

        public bool TryGetText(int start, int end, out string text)
        {
            if (Text != null &&
                start >= 0 && end <= Text.Length &&
                end >= start)
            {
                // end is exclusive: start 2 and end 5 give three characters.
                text = Text.Substring(start, end - start);
                return true;
            }
            else
            {
                text = null;
                return false;
            }
        }

        protected virtual void OnTextChanged()
        {
        }

        bool TryGetDocumentText(out string documentText)
        {
            documentText = null;

            var ret = false;

            for (var i = 0; i < 3; i++)
            {
                try
                {
                    documentText = _documentRange.Text ?? string.Empty;

                    // Empty text counts as a success only when the range itself reports empty;
                    // otherwise, as after a thrown exception, it is retried, up to three attempts
                    // in all.
                    if (!string.IsNullOrEmpty(documentText) || _documentRange.IsEmpty)
                    {
                        ret = true;
                        break;
                    }
                }
                catch
                {
                }
            }

            return ret;
        }

    }
}
