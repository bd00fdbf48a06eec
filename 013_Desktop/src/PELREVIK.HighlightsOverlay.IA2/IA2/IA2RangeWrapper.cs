/*
 * Adapts an IA2 text range to the shared RangeWrapper contract. Endpoint and paragraph queries are
 * reported as unsupported, while caret and selection calls go straight to the range. Text
 * replacement writes directly when the range allows it. Otherwise it selects the range, simulates
 * typing or a key press, and then pumps the message loop until the document raises TextChanged or
 * a time limit passes.
 */
namespace MelmeFen.WordHighlights
{
    using AutomationCommon;
    using Highlights;
    using Office;
    using PRITENOTextObjectModel;
    using System;
    using System.Windows.Forms;
    using Windows.Win32;

    public class IA2RangeWrapper : RangeWrapper, IOfficeRange, IDisposable
    {
        private IA2Text.IA2Range _range;

        public IA2RangeWrapper(IA2Text.IA2Range range, string originalText)
            : base(range, originalText)
        {
            this._range = range;
        }

        /// <summary>
        /// Returning false tells callers not to ask for endpoints, because GetStart and GetEnd,
        /// reached through the IOfficeRange interface, go to the explicit members below, which
        /// throw.
        /// </summary>
        public override bool CanGetEndpoints => false;

        protected override IRange GetParagraphRangeCore()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The base class turns any exception raised here into -1.
        /// </summary>
        protected override int GetStartRelativeToParagraphCore()
        {
            return this._range.StartOffset;
        }

        protected override bool HasSelectionCore()
        {
            return _range.HasCaret();
        }

        protected override void SelectCore()
        {
            _range.Select();
        }

        protected override void SelectEndCore()
        {
            _range.SelectEnd();
        }

        protected override void SetTextCore(string text)
        {
            if (_range.CanSetText)
            {
                _range.SetText(text);
            }
            else
            {
                // The local handler sets this flag, so the wait below ends as soon as the document
                // reports any text change.
                var textChanged = false;
                var document = this._range.Document;

                void Document_TextChanged(object sender, IA2Text.TextChangedEventArgs e)
                {
                    textChanged = true;
                }

                document.TextChanged += Document_TextChanged;
                try
                {
                    ChangeText(text);

                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    // The wait budget is 10 ms per character with a 500 ms floor. A 20-character
                    // text waits up to 500 ms and a 120-character text up to 1200 ms; if no change
                    // arrives, the loop just stops without error.
                    var maxTime = Math.Max(500, text.Length * 10);

                    while (!textChanged && watch.ElapsedMilliseconds < maxTime)
                    {
                        // DoEvents keeps the message loop running so the TextChanged event can be
                        // delivered while this thread waits.
                        Application.DoEvents();
                    }
                }
                finally
                {
                    // Unsubscribing in finally keeps the handler and its captured flag from
                    // staying attached to the document after this call, even when typing throws.
                    document.TextChanged -= Document_TextChanged;
                }
            }

            void ChangeText(string newText)
            {
                // In Word, when the range holds the new text plus one trailing space (range "word
                // " and new text "word"), the caret is put at the range end and Backspace removes
                // just that space.
                if (_range.Application.EditorInfo.App == AutomationCommon.EditorApp.Word &&
                    _range.Text == newText + " ")
                {
                    if (_range.SelectEnd())
                    {
                        SetFocus();
                        InputHelper.TypeBackspace();
                    }
                    else
                    {
                        throw new Exception("Could not select highlight");
                    }
                }
                else
                {
                    // In every other case the whole range is selected first, then non-empty text
                    // is typed over it or Delete clears it.
                    EnsureSelected();
                    if (newText.Length > 0)
                    {
                        _range.Document.TypeText(newText);
                    }
                    else
                    {
                        InputHelper.TypeDelete();
                    }
                }
            }

            // The range must be both selected and focused before keystrokes are sent. An
            // unconfirmed selection throws instead of typing into whatever else is selected.
            void EnsureSelected()
            {
                Select();
                SetFocus();
                if (!_range.IsSelected)
                {
                    throw new Exception("Could not select highlight");
                }
            }
        }

        protected override void DisposeCore()
        {
            base.DisposeCore();
            // The base DisposeCore disposes the automation range. This line also drops the
            // subclass's own reference to it.
            this._range = null;
        }

        int IOfficeRange.GetStart()
        {
            throw new NotSupportedException();
        }

        int IOfficeRange.GetEnd()
        {
            throw new NotSupportedException();
        }
    }
}
