using System;
using System.Drawing;
using Microsoft.Office.Interop.Outlook;
using ManagedOffice;
using MelmeFen.HighlightsOverlay;
using Window = System.Windows.Window;

namespace SyneDex
{
    internal class OutlookInlineNativeWindow : OutlookWindowBase, IOverlaidWindow
    {
        private readonly Explorer _explorer;
        public OutlookInlineNativeWindow(Func<ManagedWindow> window, PointF getScalingFactorF, Explorer explorer) : base(window, getScalingFactorF)
        {
            _explorer = explorer;
        }
        protected override string GetCaption()
        {
            return _explorer.Caption;
        }
    }

    internal class OutlookNativeWindow : OutlookWindowBase, IOverlaidWindow
    {
        private readonly Inspector _inspector;

        protected override string GetCaption()
        {
            return _inspector.Caption;
        }

        public OutlookNativeWindow(Func<ManagedWindow> window, PointF getScalingFactorF, Inspector inspector) : base(window, getScalingFactorF)
        {
            _inspector = inspector;
        }
    }
}
