/*
 * Tracks a UIA text editor whose element may be an outline; for outlines, the nearest Pane at or
 * above the element becomes the bounding element when one is found. Every debounced bounds change
 * asks the application's document to reset itself if it has become invalid.
 */
using AutomationCommon;
using MelmeFen.HighlightsOverlay;
using System;
using System.Runtime.InteropServices;
using UIAText;
using UIAutomationClient;
using Windows.Win32;

namespace MelmeFen.HighlightsOverlay
{
    public class OneNoteTextEditor : UIATextEditor
    {
        private readonly IUIAutomationElement? _page;

        public OneNoteTextEditor(UIAApplication application, UIATextEditorInfo info)
            : base(application, info)
        {
            // Matches the localized control type string exactly, so any other text leaves
            // IsOutline false and no page is looked up.
            IsOutline = Element.GetOrDefault(x => x.CurrentLocalizedControlType) == "Outline";
            if (IsOutline)
            {
                _page = FindParentPage();
            }

            BoundsChangedDebounced += HandleBoundsChangedDebounced;
        }

        public bool IsOutline { get; }

        public override IUIAutomationElement BoundingElement
        {
            get
            {
                if (IsOutline)
                {
                    return _page ?? base.BoundingElement;
                }

                return base.BoundingElement;
            }
        }

        private void HandleBoundsChangedDebounced(object sender, EventArgs e)
        {
            try
            {
                Application.Document.ResetIfInvalid();
            }
            catch (COMException ex) when (ComHelper.IsElementNotAvailableException(ex))
            {
                // Window or element was closed before the debounced event was processed
            }
            catch (Exception ex)
            {
                // Other exceptions are logged, so none propagate out of the debounced handler.
                CalnoVex.GlobalExceptionHandler.LogError(ex);
            }
        }

        private IUIAutomationElement? FindParentPage()
        {
            var controlType = UIA.CreatePropertyCondition(
                UIA_PropertyIds.UIA_ControlTypePropertyId,
                UIA_ControlTypeIds.UIA_PaneControlTypeId
            );
            // The walker only sees Pane elements, so normalizing the element yields the nearest
            // Pane at or above it, or null if none is found.
            var walker = UIA.CreateTreeWalker(controlType);
            return walker.TryNormalizeElement(Element);
        }
    }
}
