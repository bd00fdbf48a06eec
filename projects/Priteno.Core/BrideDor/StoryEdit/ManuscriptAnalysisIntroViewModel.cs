using System;
using System.Threading.Tasks;
using CalnoVex;
using GalaSoft.MvvmLight.Command;

namespace BrideDor.StoryEdit
{
    /// <summary>
    /// The Manuscript Analysis intro, in the desktop's story-edit panel or in the Word add-in's popup
    /// (<paramref name="isDialog"/>). It reads the document (an empty one ends in EmptyDocument). The client has no
    /// manuscript-analysis or credit API (the SDK holds none), so it cannot ask for credits or start the analysis:
    /// a document with text ends in ErrorToDismiss.
    /// </summary>
    public class ManuscriptAnalysisIntroViewModel : StoryEditIntroViewModel
    {
        private readonly IDocumentProvider _documentProvider;

        public ManuscriptAnalysisIntroViewModel(IDocumentProvider documentProvider, bool isDialog)
        {
            _documentProvider = documentProvider ?? throw new ArgumentNullException(nameof(documentProvider));
            DismissCommand = new RelayCommand(Dismiss);
            _ = CheckAsync();
        }

        public RelayCommand DismissCommand { get; }

        internal async Task CheckAsync()
        {
            State = StoryEditIntroPopupState.CheckingDocument;
            try
            {
                var document = await _documentProvider.GetDocumentAsync();
                State = string.IsNullOrWhiteSpace(document?.Text) ? StoryEditIntroPopupState.EmptyDocument : StoryEditIntroPopupState.ErrorToDismiss;
            }
            catch (Exception e)
            {
                _ = GlobalExceptionHandler.LogError(e);
                State = StoryEditIntroPopupState.ErrorToDismiss;
            }
        }
    }
}
