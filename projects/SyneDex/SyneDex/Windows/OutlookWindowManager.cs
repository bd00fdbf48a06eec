using System;
using System.Collections.Generic;
using System.Linq;
using CalnoVex;
using SyneDex.ManagedObjects;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace SyneDex
{
    // The tracker of SyneDex's Outlook windows, as OutlookRibbon and AngryWordChecker use it: the window of a ribbon control's
    // context (an Explorer or Inspector), the active window, and the changes the ribbon redraws on, as Word's DocumentWindowManager.
    // ThisAddIn's start-up hands it Outlook's application: each explorer and inspector Outlook opens is tracked until it closes.
    internal class OutlookWindowManager
    {
        private readonly List<OutlookWindowBase> _windows = new List<OutlookWindowBase>();
        private Outlook.Explorers _explorers;
        private Outlook.Inspectors _inspectors;

        private OutlookWindowManager() { }

        public static OutlookWindowManager Current { get; } = new OutlookWindowManager();

        public IOutlookWindow ActiveWindow => _windows.FirstOrDefault(window => window.Active);

        public event EventHandler WindowHasDocumentChanged;

        public event EventHandler WindowIsRealtimeOnChanged;

        public void Initialize(Outlook.Application application)
        {
            // The collections are kept: Outlook raises their events only while they are referenced.
            _explorers = application.Explorers;
            _inspectors = application.Inspectors;
            _explorers.NewExplorer += Explorers_NewExplorer;
            _inspectors.NewInspector += Inspectors_NewInspector;

            // The main window is open before the add-in starts.
            var explorer = application.ActiveExplorer();
            if (explorer != null)
                Add(new ExplorerWindow(new ManagedExplorer(explorer, true))).OnActivate();
        }

        public IOutlookWindow GetWindow(object context)
        {
            return _windows.FirstOrDefault(window => Equals(window.Id, context));
        }

        [LogAndIgnoreException]
        private void Explorers_NewExplorer(Outlook.Explorer Explorer) => Add(new ExplorerWindow(new ManagedExplorer(Explorer, true)));

        [LogAndIgnoreException]
        private void Inspectors_NewInspector(Outlook.Inspector Inspector) => Add(new InspectorWindow(new ManagedInspector(Inspector, true)));

        private OutlookWindowBase Add(OutlookWindowBase window)
        {
            _windows.Add(window);
            return window;
        }

        internal void OnWindowClosed(OutlookWindowBase window)
        {
            _windows.Remove(window);
            window.Dispose();
        }

        internal void OnWindowHasDocumentChanged(IOutlookWindow window) => WindowHasDocumentChanged?.Invoke(window, EventArgs.Empty);

        internal void OnWindowIsRealtimeOnChanged(IOutlookWindow window) => WindowIsRealtimeOnChanged?.Invoke(window, EventArgs.Empty);
    }
}
