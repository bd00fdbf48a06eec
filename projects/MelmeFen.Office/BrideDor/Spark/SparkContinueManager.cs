using System;
using System.Windows;
using BrideDor.Views.PopupWindow;
using ManagedOffice;
using MelmeFen;
using MelmeFen.UserInteractions;
using MelmeFen.Utils;

namespace BrideDor.Spark
{
    /// <summary>
    /// Spark in a Word document (Word's windows and Outlook's Word editor): the button shows when, in the active window, the caret
    /// rests with nothing selected at the end of a paragraph, and its click (OnHotKey) continues that paragraph's text before the caret.
    /// </summary>
    public class SparkContinueManager : SparkContinueManagerBase
    {
        private readonly ManagedDocument _doc;
        private readonly Func<ManagedSelection> _getSelection;
        private readonly Func<bool> _isWindowActive;
        private RephraseToolbarWindow _button;

        public SparkContinueManager(ManagedDocument doc, IAnalysisContext analysisContext, Window highlightWindow,
            Func<ManagedSelection> getSelection, Func<bool> isWindowActive)
            : base(analysisContext, highlightWindow)
        {
            _doc = doc ?? throw new ArgumentNullException(nameof(doc));
            _getSelection = getSelection ?? throw new ArgumentNullException(nameof(getSelection));
            _isWindowActive = isWindowActive ?? throw new ArgumentNullException(nameof(isWindowActive));
            analysisContext.Interactions.HidingPopup += OnHidingPopup;
        }

        /// <summary>Word's selection moved: the button hides until the selection rests again.</summary>
        public void HandleSelectionChange(ManagedSelection selection)
        {
            SetButtonVisibility(false);
            QueueShowButtonCheck();
        }

        protected override bool ShouldShowButton()
        {
            return !ShouldNotShowButton() && _isWindowActive() && ShouldShowButtonForText(GetTextBeforeCaret(atParagraphEndOnly: true));
        }

        protected override string GetUserTextCore()
        {
            return GetTextBeforeCaret(atParagraphEndOnly: false);
        }

        protected override void DisposeCore()
        {
            AnalysisContext.Interactions.HidingPopup -= OnHidingPopup;
            base.DisposeCore();
            UpdateButtonVisibility();
        }

        // Scrolling Word's text hides the popups (HidePopup with Scroll): the button goes with them, as the rephrase toolbar does.
        private void OnHidingPopup(object sender, HidePopupEventArgs e)
        {
            if (e.Reason == HidePopupReason.Scroll)
                SetButtonVisibility(false);
        }

        // The Spark button at the caret while it shows (a one-button toolbar, as rephrase's), on the UI thread; its click continues the text.
        protected override void UpdateButtonVisibility()
        {
            TaskRunner.Instance.BeginInvoke(() =>
            {
                _button?.Close();
                _button = null;
                if (!IsButtonVisible)
                    return;

                var caret = AnalysisContext.Window.GetCaretPosition();
                _button = new RephraseToolbarWindow(new System.Drawing.Point(caret.Right, caret.Bottom), "Spark");
                _button.RephraseClicked += (s, e) => OnHotKey();
                _button.Show();
            });
        }

        // The caret's paragraph's text before the caret; null when text is selected or (atParagraphEndOnly) the caret is not
        // before the paragraph mark.
        private string GetTextBeforeCaret(bool atParagraphEndOnly)
        {
            using (var selection = _getSelection())
            {
                if (selection == null || selection.Start != selection.End)
                    return null;

                using (var paragraphs = selection.Paragraphs)
                using (var paragraph = paragraphs.First)
                using (var paragraphRange = paragraph.Range)
                {
                    if (atParagraphEndOnly && selection.Start != paragraphRange.End - 1)
                        return null;

                    using (var textRange = _doc.Range(paragraphRange.Start, selection.Start))
                        return textRange.Text;
                }
            }
        }
    }
}
