using System.Drawing;
using BrideDor.Views.PopupWindow;
using ManagedOffice;
using MelmeFen;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Office;
using MelmeFen.UserInteractions;
using MelmeFen.ViewModels.Tags;
using MelmeFen.WordHighlights;
using PRITENOTextObjectModel;

namespace BrideDor.UserInteractions
{
    /// <summary>
    /// The Word and Outlook add-ins' <see cref="UserInteractions"/> (the highlight overlay and the
    /// tags call them: the editor losing the focus, a click on a highlight): a click on a highlight shows the suggestions popup,
    /// where a suggestion is accepted, and Word's text area losing the focus hides it (unless the mouse is over it, being
    /// clicked); the text to rephrase is a Word range; the sidebar offers a suggestion's report, which Word and Outlook run.
    /// </summary>
    public class OfficeUserInteractions : UserInteractions
    {
        public OfficeUserInteractions(IOverlaidWindow window, IAnalysisContext analysisContext)
            : base(window, null, analysisContext)
        {
        }

        public override bool ShowPopupWindow => true;

        public override bool AllowViewReportForGoal => true;

        public override void NotifyEditorLostFocus()
        {
            if (!IsMouseOverSuggestionsPopup)
                HidePopup(HidePopupReason.Focus);
        }

        protected override void ShowSuggestionsPopupCore(DocTagViewModel docTagViewModel, Point point, IOverlaidWindow window, IPopupWindow popup)
        {
            popup.ShowPopup(docTagViewModel, point);
        }

        protected override IOfficeRange CreateRephraseTargetRange(IRange range) =>
            range as IOfficeRange ?? (range is ManagedRange wordRange ? new WordRange(wordRange, false, wordRange.Text) : null);
    }
}
