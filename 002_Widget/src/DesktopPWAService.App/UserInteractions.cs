/*
 * Adapts the shared UserInteractions base to desktop-attached editors, routing help and suggestion
 * popups, dialog ownership and scroll handling through the AttachedEditorBase passed in. Popups
 * and report-incorrect are always enabled, while viewing reports depends on the editor's
 * SupportsReports. Suggestion popup positions are rescaled for EditorType.Word editors that do not
 * use system DPI. Dialogs are owned by the first visible window among the sidebar and the
 * highlight window.
 */
using AutomationCommon;
using PRITENO.UI;
using PRITENO.UI.Automation;
using MelmeFen;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Office;
using MelmeFen.UserInteractions;
using MelmeFen.ViewModels;
using MelmeFen.ViewModels.Tags;
using MelmeFen.WordHighlights;
using PRITENOTextObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using BrideDor;
using BrideDor.UserInteractions;
using BrideDor.ExtensionMethods;
using BrideDor.Views.PopupWindow;
using Point = System.Drawing.Point;

namespace ZallaFen
{
    internal class DesktopUserInteractions : UserInteractions
    {
        private readonly AttachedEditorBase _editor;

        public DesktopUserInteractions(
            AttachedEditorBase editor,
            System.Func<bool> getSelectionChangeTracking,
            IAnalysisContext analysisContext) :
            base(editor, getSelectionChangeTracking, analysisContext)
        {
            // The base also receives the editor; this field keeps the AttachedEditorBase type for
            // the desktop-only members used below.
            _editor = editor ?? throw new System.ArgumentNullException(nameof(editor));
        }

        public override bool ShowPopupWindow => true;
        public override bool AllowReportIncorrect => true;
        public override bool AllowViewReportForGoal => _editor.SupportsReports;

        public override void HelpPopup(HelpPageViewModel help, Rect helpLocation)
        {
            HelpPopupWindow.Popup(help, helpLocation, GetHighlightWindow());
        }

        public override void HidePopup(HidePopupReason reason = HidePopupReason.Unknown)
        {
            // The base hides its popups first; only scroll-driven hides also ask the editor to
            // hide its own.
            base.HidePopup(reason);
            if (reason == HidePopupReason.Scroll)
            {
                _editor.HidePopupsOnScroll();
            }
        }

        public override void NotifyEditorLostFocus()
        {
            // Losing focus hides popups with reason Unknown, so the editor's scroll-only hiding is
            // skipped.
            HidePopup(HidePopupReason.Unknown);
        }

        protected override void ShowSuggestionsPopupCore(DocTagViewModel docTagViewModel, Point point, IOverlaidWindow window, IPopupWindow popup)
        {
            try
            {
                var textEditor = (IAutomationTextEditor)window.TextEditor;

                // If editor can handle high DPI natively, for example, Word always return the font size by point,
                // then the overlay position needs to be zoomed to meet the document view
                if (textEditor.EditorInfo.Type == EditorType.Word && !textEditor.UsingSystemDpi)
                {
                    // Divides by the window's horizontal scale; for example, the point (300, 150)
                    // at scale 1.5 becomes (200, 100), with fractions truncated by the int cast.
                    var dpi = window.GetScale().X;
                    point = new Point((int)(point.X / dpi), (int)(point.Y / dpi));
                }

                popup.ShowPopup(docTagViewModel, point);
            }
            catch (System.Exception ex)
            {
                // Any failure, including a TextEditor that is not an IAutomationTextEditor, is
                // logged and the popup is not shown.
                CalnoVex.GlobalExceptionHandler.LogError(ex);
            }
        }

        protected override IOfficeRange CreateRephraseTargetRange(IRange range)
        {
            // Passes the range together with its text as read at this moment.
            return RangeWrapper.Create(range, range.Text);
        }

        protected override nint GetDialogOwner()
        {
            // Order matters: a visible sidebar wins over the highlight window, and when neither is
            // visible the base class chooses the owner.
            var owner = new Window[]
            {
                _editor.SidebarWindow,
                GetHighlightWindow(),
            }.FirstOrDefault(x => x != null && x.IsVisible);

            return owner == null ? base.GetDialogOwner() : owner.GetHwnd();
        }

        protected override nint GetDialogPlacementTarget()
        {
            // Dialogs are placed relative to the editor's own handle, not the owner chosen above.
            return _editor.GetHwnd();
        }

        private Window GetHighlightWindow()
        {
            return _editor.HighlightWindow;
        }
    }
}
