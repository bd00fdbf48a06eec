using System;
using System.Linq;
using BrideDor.PritenoService;
using BrideDor.StoryEdit;
using BrideDor.ViewModels.WordCloud.SettingsWordCloud;
using ManagedOffice;
using MelmeFen;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Office;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.ViewModels.Tags;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using PRITENOTextObjectModel;
using TelroRia.SDK.Model;

namespace BrideDor.ViewModels
{
    /// <summary>
    /// The analysis of one Word document or Outlook message: the Office twin of the desktop's AnalysisViewModel, over Word's
    /// <see cref="EditorDirtyChecker"/>. Its document type is kept in the document, in a document variable.
    /// </summary>
    public class AnalysisViewModel : AnalysisViewModelBase
    {
        private const string DocumentTypeVariable = "PritenoDocumentType";
        private DocTagViewModel _currentTag;
        private StoredReportViewModel _dockedReport;

        public AnalysisViewModel(PritenoSettings settings, IPritenoService pritenoService, Action forceRedraw, IOverlaidWindow window,
            bool canScrollIntoView, bool isOutlook, string documentName, string appName)
            : base(settings, pritenoService, forceRedraw, window, canScrollIntoView, documentName, appName, true,
                vm => new UserInteractions.OfficeUserInteractions(window, vm))
        {
            IsEmail = isOutlook;
        }

        public override ApiLanguageEnum DefaultAnalysisLanguage => ApiLanguageEnum.EnUS;

        protected override bool IsEmail { get; }

        /// <summary>The run of the report the ribbon started last; cancelling it clears its highlights.</summary>
        public RegenState CurrentRegenState { get; set; }

        /// <summary>The tag at the caret, as <see cref="SetCurrentPosition"/> last found it.</summary>
        public DocTagViewModel CurrentTag
        {
            get => _currentTag;
            private set => Set(ref _currentTag, value);
        }

        /// <summary>The stored report docked in the pane (the reports archive's item).</summary>
        public StoredReportViewModel DockedReport
        {
            get => _dockedReport;
            set => Set(ref _dockedReport, value);
        }

        /// <summary>
        /// Makes the tag at <paramref name="position"/> (the caret) the current one; null when no tag is there. The underlines are
        /// redrawn at once when the text at the caret changed.
        /// </summary>
        public DocTagViewModel SetCurrentPosition(IOfficeRange position, bool noScroll)
        {
            RedrawIfDirty(position);
            int pos = position.GetStart();
            CurrentTag = TagCache.GetCurrentRanges().FirstOrDefault(t => t.Range != null && t.Range.GetStart() <= pos && pos <= t.Range.GetEnd());
            return CurrentTag;
        }

        /// <summary>Where the paragraph of the selection in <paramref name="doc"/> ends.</summary>
        public int GetCurrentParagraphEnd(ManagedDocument doc)
        {
            using (var window = doc.ActiveWindow)
            using (var selection = window.Selection)
            using (var paragraphs = selection.Paragraphs)
            using (var paragraph = paragraphs.Last)
            using (var range = paragraph.Range)
                return range.End;
        }

        /// <summary>Opens the feedback history's list: the docked report is closed (its Back comes here).</summary>
        public override void OpenFeedbackHistory()
        {
            DockedReport = null;
            base.OpenFeedbackHistory();
        }

        /// <summary>Clears the highlights, the current tag and the docked report.</summary>
        public void ClearAll()
        {
            TagCache.Clear();
            CurrentTag = null;
            DockedReport = null;
        }

        public override void LoadDocumentTypeData(IDocument doc)
        {
            var value = FindDocumentTypeVariable(doc)?.Value;
            if (!string.IsNullOrEmpty(value))
                DocumentType = JsonConvert.DeserializeObject<DocumentTypeModel>(value);
        }

        public override void SaveDocumentTypeData(IDocument doc)
        {
            if (!(doc is ManagedDocument document) || DocumentType == null)
                return;
            object value = JsonConvert.SerializeObject(DocumentType);
            var variable = FindDocumentTypeVariable(doc);
            if (variable == null)
                document.ManagedObject.Variables.Add(DocumentTypeVariable, ref value);
            else if (variable.Value != (string)value)
                variable.Value = (string)value;
        }

        protected override IEditorDirtyChecker CreateEditorDirtyChecker(IOverlaidWindow window) => new EditorDirtyChecker(window);

        // Word's Variables[name] throws for a name it lacks: look the variable up by name.
        private static Variable FindDocumentTypeVariable(IDocument doc) =>
            (doc as ManagedDocument)?.ManagedObject.Variables.Cast<Variable>().FirstOrDefault(v => v.Name == DocumentTypeVariable);
    }
}
