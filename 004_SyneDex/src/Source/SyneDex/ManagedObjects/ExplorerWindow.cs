using System;
using ManagedOffice;
using CalnoVex;
using SyneDex.ManagedObjects;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace SyneDex
{
    internal partial class ExplorerWindow : OutlookWindowBase
    {
        #region Constructors

        public ExplorerWindow(ManagedExplorer explorer)
        {
            Explorer = explorer ?? throw new ArgumentNullException(nameof(explorer));
            Id = Explorer.ManagedObject;

            SubscribeEvents();

            TryCreateAnalysisManager();
        }

        #endregion Constructors

        #region Properties

        public ManagedExplorer Explorer { get; }

        public override object Id { get; }

        public override ManagedObject ManagedComWindow => Explorer;

        #endregion Properties

        #region Methods

        [LogAndIgnoreException]
        protected override ManagedDocument GetDocument()
        {
            //Supported from Outlook2013: https://msdn.microsoft.com/en-us/library/office/ms269101(v=office.15).aspx
            if (OfficeVersion.Is2013OrNewer)
            {
                using (var inlineResponse = Explorer.ActiveInlineResponse)
                {
                    if (inlineResponse != null)
                    {
                        // NOTE: The document may be null here at times
                        return Explorer.ActiveInlineResponseWordEditor;
                    }
                }
            }

            return null;
        }

        [LogAndIgnoreException]
        protected override void DisposeCore()
        {
            //When this window is destroyed we don't want to handle these events anymore
            UnsubscribeEvents();
        }

        [LogAndIgnoreException]
        private void UnsubscribeEvents()
        {
        }

        [LogAndIgnoreException]
        private void OnInlineResponse(object Item)
        {
            try
            {
                if (Item is Outlook.MailItem)
                {
                    TryCreateAnalysisManager();
                }
            }
            finally
            {
                //When an inline ending it's creating 2 mail items that don't go through the new mail event - release the com 
                System.Runtime.InteropServices.Marshal.ReleaseComObject(Item);
            }
        }

        [LogAndIgnoreException]
        private void OnInlineResponseClose()
        {
            DestroyAnalysisManager();
        }

        #endregion Methods
    }
}
