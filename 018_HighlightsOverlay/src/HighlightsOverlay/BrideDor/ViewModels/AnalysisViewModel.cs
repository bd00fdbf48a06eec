/*
 * Adapts the shared analysis view model to desktop editors reached through UI Automation or IA2.
 * The app name and the tag-adjustment flag come from EditorInfo before the base constructor runs.
 * The default language comes from user settings. The tag cache and dirty checker are chosen by the
 * window or document kind, and loading or saving document-type data does nothing.
 */
using AutomationCommon;
using IA2Text;
using MelmeFen;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.UserInteractions;
using PRITENOTextObjectModel;
using UIAText;

namespace BrideDor.ViewModels
{
    public partial class AnalysisViewModel : AnalysisViewModelBase
    {
        private readonly IUserSettings _userSettings;

        public AnalysisViewModel(PritenoSettings settings, PritenoService.IPritenoService pritenoService,
                                 System.Action forceRedraw,
                                 IOverlaidWindow window, bool canScrollIntoView,
                                 string documentName, System.Func<AnalysisViewModelBase, IUserInteractions> userInteractionsFactory,
                                 EditorInfo editorInfo, IUserSettings userSettings)
                                        : base(settings, pritenoService, forceRedraw, window, canScrollIntoView, documentName,
                                            GetAppName(editorInfo), ShouldAdjustTagPositions(editorInfo), userInteractionsFactory)
        {
            // DefaultAnalysisLanguage reads these settings, so null is rejected here rather than
            // failing later.
            _userSettings = userSettings ?? throw new System.ArgumentNullException(nameof(userSettings));
            IsEmail = editorInfo.IsEmail();
        }

        public override ApiLanguageEnum DefaultAnalysisLanguage => _userSettings.Language;

        protected override bool IsEmail { get; }

        public override void LoadDocumentTypeData(IDocument doc)
        {
        }

        public override void SaveDocumentTypeData(IDocument doc)
        {
        }

        protected override MelmeFen.HighlightsOverlay.HighlightTagCache CreateTagCache(bool canScrollIntoView, bool canGetDistanceBetweenRangeEndpoints, IUser user)
        {
            // IUIAEditor is checked first, so a window that is also IIA2Editor gets the UIA cache.
            // Windows of neither kind use the base cache.
            if (Window is IUIAEditor) return new UIAHighlightTagCache(canScrollIntoView, canGetDistanceBetweenRangeEndpoints, this);
            else if (Window is IIA2Editor ia2Win) return new IA2HighlightTagCache(canScrollIntoView, canGetDistanceBetweenRangeEndpoints, ia2Win.Application, this);
            else return base.CreateTagCache(canScrollIntoView, canGetDistanceBetweenRangeEndpoints, user);
        }

        protected override IEditorDirtyChecker CreateEditorDirtyChecker(IOverlaidWindow window)
        {
            // UIA documents whose application cannot measure distance between range endpoints get
            // the checker built without them. Any document type other than UIA or IA2 throws
            // NotSupportedException.
            var doc = window.GetDocument();

            return doc switch
            {
                UIADocument _ when !doc.Application.CanGetDistanceBetweenRangeEndpoints =>
                                        new UIAEditorDirtyCheckerWithoutRangeEndpoints(),
                UIADocument _ => new UIAEditorDirtyChecker(),
                IA2Document _ => new IA2EditorDirtyChecker(),
                _ => throw new System.NotSupportedException(),
            };
        }

        /// <summary>
        /// Known apps use info.Name. Unknown apps use the name only for EditControl, RichEdit20W,
        /// RichEdit60W and Firefox, and null for Opera and all other types.
        /// </summary>
        private static string GetAppName(EditorInfo info)
        {
            if (info.App != EditorApp.Unknown) return info.Name;

            return info.Type switch
            {
                EditorType.EditControl => info.Name,
                EditorType.RichEdit20W => info.Name,
                EditorType.RichEdit60W => info.Name,
                EditorType.Opera => null,
                EditorType.Firefox => info.Name,
                _ => null,
            };
        }

        /// <summary>
        /// EditControl editors are the only type whose tag positions are not adjusted.
        /// </summary>
        private static bool ShouldAdjustTagPositions(EditorInfo info)
        {
            if (info.Type == EditorType.EditControl)
                return false;

            return true;
        }
    }
}
