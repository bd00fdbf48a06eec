/*
 * Specializes the highlight overlay for Word windows. The base class receives a new
 * HighlightPositionCalculator and calls CreateHighlightWindow to build the actual overlay window.
 * That window's EditorLostFocus event is relayed through this object's own EditorLostFocus, with
 * this overlay as the sender.
 */
using System;
using System.Windows.Forms;
using MelmeFen.UserInteractions;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.HiDpi;
using ManagedOffice;
using PRITENOTextObjectModel;
using MelmeFen.Dpi;
using Microsoft.Office.Interop.Word;

namespace MelmeFen.HighlightsOverlay
{
    public class HighlightOverlay : HighlightOverlayBase
    {
        public HighlightOverlay(IOverlaidWindow window, HighlightTagCache viewModelTagCache, IUserInteractions interactions)
            : base(window, new HighlightPositionCalculator(), viewModelTagCache, interactions)
        {
        }

        public event EventHandler EditorLostFocus;

        private protected override HighlightsOverlayWindowBase CreateHighlightWindow(IOverlaidWindow window, IHighlightPositionCalculator highlightPositionCalculator, HighlightTagCache tagCache, IUserInteractions interactions)
        {
            // The window is cast to BaseNativeWindow, so passing any other IOverlaidWindow
            // implementation throws InvalidCastException here.
            var highlightWindow = new HighlightsOverlayWindow((BaseNativeWindow)window, highlightPositionCalculator, tagCache, interactions);
            highlightWindow.EditorLostFocus += OnEditorLostFocus;
            return highlightWindow;
        }

        private void OnEditorLostFocus(object sender, EventArgs e)
        {
            // Listeners see this overlay rather than the inner window as the sender, and they get
            // a fresh empty argument.
            EditorLostFocus?.Invoke(this, EventArgs.Empty);
        }
   }
}
