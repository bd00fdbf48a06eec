/*
 * Wraps an item window as a tracked window and uses its managed object as the window's identity.
 * The constructor subscribes events and then tries to create the analysis manager.
 * TryCreateAnalysisManager is called again on every activation, so a window whose Word document
 * was not yet available at construction can still get an analysis manager later. GetDocument
 * supplies the Word editor only for Word-based mail, and disposal unsubscribes the events.
 */
using System;
using ManagedOffice;
using BrideDor;
using CalnoVex;
using SyneDex.ManagedObjects;

namespace SyneDex
{
    internal partial class InspectorWindow : OutlookWindowBase, IOutlookWindow
    {
        #region Constructors

        public InspectorWindow(ManagedInspector inspector)
        {
            Inspector = inspector ?? throw new ArgumentNullException(nameof(inspector));
            Id = inspector.ManagedObject;

            SubscribeEvents();

            TryCreateAnalysisManager();
        }

        #endregion Constructors

        #region Properties

        public override object Id { get; }

        public ManagedInspector Inspector { get; }

        public override ManagedObject ManagedComWindow => Inspector;

        #endregion Properties

        #region Methods

        [LogAndIgnoreException]
        protected override ManagedDocument GetDocument()
        {
            // Both checks must pass: the item must be Word mail and its editor type must be Word.
            // Otherwise there is no Word document to analyse and null is returned.
            if (Inspector.IsWordMail() && Inspector.EditorType == Microsoft.Office.Interop.Outlook.OlEditorType.olEditorWord)
            {
                return Inspector.WordEditor;
            }

            return null;
        }

        protected override void OnActivateCore()
        {
            base.OnActivateCore();
            // The base handling runs first, then creation is attempted again.
            TryCreateAnalysisManager();
        }

        protected override void DisposeCore() => UnsubscribeEvents();

        [LogAndIgnoreException]
        private void UnsubscribeEvents()
        {
        }

        #endregion Methods
    }
}
