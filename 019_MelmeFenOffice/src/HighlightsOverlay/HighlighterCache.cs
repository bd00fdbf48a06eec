/*
 * Caches view values used when laying out highlights: the Word view zoom, the DPI scale unless
 * multi-monitor support is detected, and per-instance maps of paragraph infos and float values
 * keyed by string. The zoom and the single-monitor DPI scale are fetched on first use and never
 * reset, so a fresh instance is needed to see later changes. LongtermParaInfos is supplied by the
 * caller, so it can outlive this instance and be shared with others.
 */
using System;
using System.Collections.Generic;
using Windows.Win32;
using ManagedOffice;

namespace MelmeFen.HighlightsOverlay
{
    class HighlighterCache : IHighlighterCache
    {
        /// <summary>
        /// Evaluated once, when the type is initialized, and shared by every instance.
        /// </summary>
        private static readonly bool s_multiMonitorSupport = PInvoke.GetSystemMetrics(Windows.Win32.UI.WindowsAndMessaging.SYSTEM_METRICS_INDEX.SM_CMONITORS) != 0;
        private float _viewZoom;
        private float _dpiScale;

        public Dictionary<int, ParagraphInfo> LongtermParaInfos { get; }
        public Dictionary<int, ParagraphInfo> ParaInfos { get; } = new Dictionary<int, ParagraphInfo>();
        public Dictionary<string, float> FontHeights { get; } = new Dictionary<string, float>();

        public HighlighterCache(Dictionary<int, ParagraphInfo> longtermParaInfos)
        {
            LongtermParaInfos = longtermParaInfos;
        }

        public static bool MultiMonitorSupport => s_multiMonitorSupport;

        public float GetViewZoom(IOverlaidWindow window)
        {
            // Zero means not fetched yet. A missing window returns 1 without caching, so a later
            // call that has a window still queries it. A zoom of 150 percent is stored as 1.5.
            if (_viewZoom > 0f) { return _viewZoom; }
            if (window.Window == null) { return 1f; }
            using var view = ((ManagedWindow)window.Window).View;
            using var zoom = view.Zoom;
            _viewZoom = zoom.Percentage / 100f;
            return _viewZoom;
        }

        public float GetDpiScale(Func<float> getScale)
        {
            // In a multi monitor environment, the default scale might change
            // if the window moves to another screen. So we can't cache it.
            if (s_multiMonitorSupport) { return getScale(); }

            // Only the first getScale result is kept; later delegates passed in are never called.
            if (_dpiScale > 0f) { return _dpiScale; }

            _dpiScale = getScale();
            return _dpiScale;
        }
    }
}
