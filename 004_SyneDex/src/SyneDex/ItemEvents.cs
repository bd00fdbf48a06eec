namespace SyneDex
{
    using System;

    using ManagedOffice;

    using Microsoft.Office.Interop.Outlook;

    using CalnoVex;
    using WordInterop = Microsoft.Office.Interop.Word;
    using OfficeInterop = Microsoft.Office.Interop.Outlook;
    using MelmeFen.Utils;

    public partial class InspectorEvents : IDisposable
    {
        private static System.Collections.ArrayList s_inspectorEventsCollection;
        private Inspector _inspector;
        private InspectorEvents_10_Event events;
        private WordInterop.ApplicationEvents4_WindowSelectionChangeEventHandler _windowSelectionChanged;

        private void InspectorEvents_Close(ref bool Cancel)
        {
            try
            {
                if (_wordEditor == null)
                    _wordEditor = new ManagedDocument((WordInterop.Document)_inspector.WordEditor, true);

                if (_wordEditor != null) 
                    _app = _wordEditor.Application;
            }
            catch
            {
                // ignored
            }
        }

        private bool _replyWired;
        private MailItem _mailItem;

        private void events_Activate()
        {
            if (Int32.Parse(Globals.ThisAddIn.Application.Version.Substring(0, 2)) > 14)
            {
                if (_replyWired)
                {
                    try
                    {
                        dynamic wordEditor = Globals.ThisAddIn.Application.ActiveExplorer().ActiveInlineResponseWordEditor;
                        _app = new ManagedApplication(wordEditor.Application);
                        _replyWired = false;
                        wordEditor = null;
                    } catch {}
                }
            }

            try
            {
                if (_wordEditor == null)
                {
                    _wordEditor = new ManagedDocument((WordInterop.Document)_inspector.WordEditor, true);
                    if (_wordEditor != null)
                        _app = _wordEditor.Application;
                }
            }
            catch (Exception e)
            {
                GlobalExceptionHandler.LogError(e);
            }
        }

        public void Dispose()
        {
            _app?.Dispose();
            _wordEditor?.Dispose();
        }
    }
}
