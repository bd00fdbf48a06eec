using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneDex
{
    // The tracker of SyneDex's Outlook windows, as OutlookRibbon and AngryWordChecker use it: the window of a ribbon control's
    // context (an Explorer or Inspector), the active window, and the changes the ribbon redraws on, as Word's DocumentWindowManager.
    internal class OutlookWindowManager
    {
        private readonly List<OutlookWindowBase> _windows = new List<OutlookWindowBase>();

        private OutlookWindowManager() { }

        public static OutlookWindowManager Current { get; } = new OutlookWindowManager();

        public IOutlookWindow ActiveWindow => _windows.FirstOrDefault(window => window.Active);

        public event EventHandler WindowHasDocumentChanged;

        public event EventHandler WindowIsRealtimeOnChanged;

        public IOutlookWindow GetWindow(object context)
        {
            return _windows.FirstOrDefault(window => Equals(window.Id, context));
        }

        internal void OnWindowHasDocumentChanged(IOutlookWindow window) => WindowHasDocumentChanged?.Invoke(window, EventArgs.Empty);

        internal void OnWindowIsRealtimeOnChanged(IOutlookWindow window) => WindowIsRealtimeOnChanged?.Invoke(window, EventArgs.Empty);
    }
}
