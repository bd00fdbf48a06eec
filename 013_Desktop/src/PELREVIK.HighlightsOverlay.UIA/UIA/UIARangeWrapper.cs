/*
 * Adapts a UIA text range to RangeWrapper; endpoint and paragraph queries are answered by the UIA
 * range. The selection helpers refresh the document before acting. Selection detection checks
 * containment in both directions. Text replacement selects and focuses the range, hands TypeText
 * to the range's SetText as the writer, then pumps messages until TextChanged fires or a time
 * limit passes.
 */
namespace MelmeFen.WordHighlights
{
    using AutomationCommon;
    using System.Windows.Forms;
    using UIAText;
    using PRITENOTextObjectModel;
    using System;

    public class UIARangeWrapper : RangeWrapper
    {
        private UIARange _range;

        public UIARangeWrapper(UIARange range, string originalText)
            : base(range, originalText)
        {
            this._range = range;
        }

        public override bool CanGetEndpoints => true;

        protected override IRange GetParagraphRangeCore()
        {
            return this._range.GetParagraphRange("GetParagraphRange");
        }

        protected override int GetStartRelativeToParagraphCore()
        {
            return this._range.GetStartRelativeToParagraph();
        }

        /// <summary>
        /// If the first comparison finds no difference, it returns false without a second read.
        /// When the text differs, a YellowBlade editor's range is refreshed, and the repeated
        /// comparison decides the result.
        /// </summary>
        protected override bool HasChangedCore()
        {
            if (base.HasChangedCore())
            {
                if (this._range.Application.EditorInfo.Type == EditorType.UIA_YellowBlade)
                {
                    this._range.Update();
                }

                return base.HasChangedCore();
            }

            return false;
        }

        protected override bool HasSelectionCore()
        {
            // The selection range is disposed when this block exits, whichever path returns.
            using (var selection = this._range.Document.Selection)
            {
                if (selection != null)
                {
                    try
                    {
                        // Either range containing the other counts, so a caret inside the
                        // highlight and a selection spanning it both give true. Exceptions from
                        // the comparison fall through to false.
                        return selection.InRange(this._range) || this._range.InRange(selection);
                    }
                    catch
                    {
                    }
                }

                return false;
            }
        }

        protected override void SelectCore()
        {
            // The disposed check runs after the document refresh, so a wrapper disposed during the
            // refresh throws ObjectDisposedException instead of selecting.
            this._range.Document.Update();
            ThrowIfDisposed();
            this._range.Select();
        }

        protected override void SelectEndCore()
        {
            _range.Document.Update();

            ThrowIfDisposed();
            // A clone collapsed to its end puts the caret after the highlight without moving this
            // range's own endpoints. The clone is then disposed.
            using (UIARange range = _range.Clone("", false))
            {
                range.Collapse(RangeEndpoint.End);
                range.Select();
            }
        }

        protected override void SetTextCore(string text)
        {
            // Selecting, focusing and pumping messages before writing makes simulated keystrokes
            // land in the highlighted text.
            this.Select();
            SetFocus();
            Application.DoEvents();

            var textChanged = false;
            var document = this._range.Document;

            void Document_TextChanged(object sender, TextChangedEventArgs e)
            {
                textChanged = true;
            }

            document.TextChanged += Document_TextChanged;
            try
            {
                // TypeText is passed to SetText as the writing callback. The wait that follows
                // uses 10 ms per character with a 500 ms floor.
                this._range.SetText(text, TypeText);

                var watch = System.Diagnostics.Stopwatch.StartNew();
                var maxTime = Math.Max(500, text.Length * 10);

                while (!textChanged && watch.ElapsedMilliseconds < maxTime)
                {
                    Application.DoEvents();
                }
            }
            finally
            {
                document.TextChanged -= Document_TextChanged;
            }
        }

        protected override void DisposeCore()
        {
            base.DisposeCore();
            this._range = null;
        }

        /// <summary>
        /// Prefers the application's replace-selected-text call. Without it, non-empty text is
        /// typed as simulated input for the editor, and empty text removes the selection with
        /// Delete. It returns true in every branch.
        /// </summary>
        private bool TypeText(string text)
        {
            var app = _range.Application;
            if (app.CanReplaceSelectedText)
            {
                app.ReplaceSelectedText(text);
                Application.DoEvents();
            }
            else if (text.Length > 0)
            {
                InputHelper.TypeText(text, app.EditorInfo);
            }
            else
            {
                InputHelper.TypeDelete();
            }

            return true;
        }
    }
}
