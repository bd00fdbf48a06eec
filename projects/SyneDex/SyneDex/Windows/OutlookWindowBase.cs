using System;
using BrideDor.PritenoService;
using ManagedOffice;

namespace SyneDex
{
    // The base of ExplorerWindow and InspectorWindow (Source/SyneDex/ManagedObjects): keyed by Id (the COM window), it creates the
    // OutlookAnalysisManager when the window has a Word document to edit (GetDocument) and destroys it when the message closes,
    // as Word's DocumentWindow does for WordAnalysisManager. ExplorerWindow's and InspectorWindow's SubscribeEvents hand it the
    // window's Activate, Deactivate and Close events.
    internal abstract class OutlookWindowBase : IOutlookWindow, IDisposable
    {
        private bool _disposed;

        public abstract object Id { get; }

        public abstract ManagedObject ManagedComWindow { get; }

        public bool Active { get; private set; }

        public OutlookAnalysisManager AnalysisManager { get; private set; }

        public bool IsRealtimeOn => AnalysisManager?.IsRealtimeOn == true;

        protected abstract ManagedDocument GetDocument();

        protected virtual void OnActivateCore()
        {
            Active = true;
        }

        internal void OnActivate() => OnActivateCore();

        internal void OnDeactivate() => Active = false;

        protected void OnClose(object sender, EventArgs e) => OutlookWindowManager.Current.OnWindowClosed(this);

        protected virtual void DisposeCore()
        {
        }

        protected void TryCreateAnalysisManager()
        {
            if (AnalysisManager != null)
                return;

            var document = GetDocument();
            if (document == null)
                return;

            CreateAnalysisManager(document);
        }

        private void CreateAnalysisManager(ManagedDocument document)
        {
            // The window owns the message's document until the analysis is destroyed, as Word's DocumentWindow owns its own: the
            // analysis (its realtime check, reports, word cloud) disposes what it is handed.
            document.CanDispose = false;
            AnalysisManager = new OutlookAnalysisManager(this, document, OutlookAddIn.Current.TaskPaneManager);
            AnalysisManager.RealtimeStarted += OnRealtimeChanged;
            AnalysisManager.RealtimeStopped += OnRealtimeChanged;
            OutlookWindowManager.Current.OnWindowHasDocumentChanged(this);

            if (PwaSettings.Instance.AutoStartRealtimeOutlook != false && AuthenticationService.Current.IsSignedIn)
                AnalysisManager.StartRealtime();
        }

        protected void DestroyAnalysisManager()
        {
            if (AnalysisManager == null)
                return;

            DisposeAnalysisManager();
        }

        private void DisposeAnalysisManager()
        {
            AnalysisManager.RealtimeStarted -= OnRealtimeChanged;
            AnalysisManager.RealtimeStopped -= OnRealtimeChanged;
            var document = AnalysisManager.Document;
            AnalysisManager.Dispose();
            AnalysisManager = null;
            document.CanDispose = true;
            document.Dispose();
            OutlookWindowManager.Current.OnWindowHasDocumentChanged(this);
        }

        private void OnRealtimeChanged(object sender, EventArgs e) => OutlookWindowManager.Current.OnWindowIsRealtimeOnChanged(this);

        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;
            DisposeCore();
            DestroyAnalysisManager();
            ManagedComWindow.Dispose();
        }
    }
}
