/*
 * Adapts the UIA text editor listener for PowerPoint: refresh is turned off, and size and position
 * changes are passed on.
 */
using AutomationCommon;
using MelmeFen.HighlightsOverlay;
using System;
using System.Drawing;

namespace MelmeFen.Utils
{
    internal class PowerPointTextEditorListener : UIATextEditorListener
    {
        public PowerPointTextEditorListener(UIATextEditor textEditor, IntPtr parentHwnd) : base(textEditor, parentHwnd)
        {
        }

        /// <summary>
        /// Empty, so Refresh does nothing here and the base refresh never runs.
        /// </summary>
        public override void Refresh()
        {
        }

        protected override void OnBoundingRectangleChanged(Rectangle newValue)
        {
            UpdateBoundingRectangle(true);
        }

        protected override void OnPositionChanged(Rectangle oldPosition, Rectangle newPosition)
        {
            // Both positions are ignored; each change raises the same event argument.
            RaisePositionChanged(new PositionChangedEventArgs(false));
        }
    }
}
