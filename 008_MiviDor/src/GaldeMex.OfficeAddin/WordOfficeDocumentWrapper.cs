using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using AutomationCommon;
using ManagedOffice;
using Microsoft.Office.Tools.Word;
using BrideDor;
using BrideDor.Utils;
using CalnoVex;
using MelmeFen.ViewModels.Interfaces;
using PRITENOTextObjectModel;
using EvleLio;
using Application = Microsoft.Office.Interop.Word.Application;
using DocumentEvents2_SaveEventHandler = Microsoft.Office.Interop.Word.DocumentEvents2_SaveEventHandler;
using MelmeFen.Office;
using Microsoft.Office.Interop.Word;
using Windows.Win32;
using Windows.Win32.Media;
using Windows.Win32.Media.Audio;
using Windows.Win32.System.Com;
using log4net.Core;
using MelmeFen.TextPositionMaps;
using SelectionMode = MelmeFen.TextPositionMaps.SelectionMode;


namespace MiviDor
{
    public partial class WordSaveHandler : IMessageFilter
    {
        private class SaveInfo
        {
            public SaveInfo(Microsoft.Office.Tools.Word.Document doc, bool showSaveAsDialog)
            {
                OriginalSaved = doc.Saved;
                OriginalRsid = doc.CurrentRsid;
                OriginalFullName = doc.FullName;
                ShowSaveAsDialog = showSaveAsDialog;
            }

            public bool OriginalSaved { get; }
            public int OriginalRsid { get; }
            public string OriginalFullName { get; }
            public bool ShowSaveAsDialog { get; }
        }

        private SaveInfo _currentSave;

        public WordSaveHandler(Microsoft.Office.Tools.Word.Document doc)
        {
            _doc = doc;
            _doc.BeforeSave += OnBeforeSave;
            _doc.Deactivate += OnDeactivate;
            _doc.Shutdown += OnShutdown;
        }

        public Microsoft.Office.Tools.Word.Document Document => _doc;

        public event AfterSaveEventHandler AfterSave;

        private bool IsSaving => _currentSave != null;
        private bool IsCurrentSaveCompleted
        {
            get
            {
                try
                {
                    if (_currentSave != null && _doc.Saved)
                    {
                        if (_currentSave.ShowSaveAsDialog)
                        {
                            return _doc.Saved != _currentSave.OriginalSaved ||
                                   _doc.CurrentRsid != _currentSave.OriginalRsid ||
                                   _doc.FullName != _currentSave.OriginalFullName;
                        }

                        return true;
                    }
                }
                catch
                {
                    // Word may be closing...
                }

                return false;
            }
        }

        [LogAndIgnoreException]
        private void OnBeforeSave(object sender, SaveEventArgs e)
        {
            var document = new ManagedDocument(_doc.InnerObject);
            if (document.IsInAutosave)
                return;

            _currentSave = new SaveInfo(_doc, e.ShowSaveAsDialog);
            var dispatcher = Dispatcher.CurrentDispatcher;

            RunOnWordIdle(() =>
            {
                var saved = false;

                try
                {
                    saved = _doc.Saved;
                }
                catch (Exception ex) when (ex is System.Runtime.InteropServices.COMException
                    // This seems to happen if we try to check saved when word is shutting down.
                    || ex is InvalidCastException)
                {
                    // Word may be closing, fall through and treat as not saved.
                }

                if (IsSaving && saved)
                {
                    // Call back on the original thread to signal that a save operation has completed.
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        CompleteSave();
                    }), DispatcherPriority.Send);
                }
                else
                {
                    // Hmm, word is idle but we don't think the save is complete. Maybe it was canceled? We'll clear out
                    // the save so that the next time the user opens the save dialog we'll be back in a consistent state.
                    _currentSave = null;
                }
            });
        }

        [LogAndIgnoreException]
        private void OnDeactivate(object sender, WindowEventArgs e)
        {
            if (IsSaving && _doc.Saved)
            {
                CompleteSave();
            }
        }

        [LogAndIgnoreException]
        private void OnShutdown(object sender, EventArgs e)
        {
            // This code unsubscribes document sinks as it shuts down. This is important, otherwise identical sinks are
            // counted as the same and never get unwired. Without that, when word restarts we start up with many more
            // handlers the second time than the first and that confuses code that assumes there's just one sink hooked
            // to the events.
            try
            {
                _doc.BeforeSave -= OnBeforeSave;
                _doc.Deactivate -= OnDeactivate;
                _doc.Shutdown -= OnShutdown;
            }
            catch (ArgumentNullException)
            {
                // Word already unwired, probably because it just crashed (double fault). This should be a pretty rare
                // edge case but it's easy enough to avoid by just catching the exception and moving on.
            }
        }

        private void RunOnWordIdle(Action action)
        {
            var threadStarted = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                try
                {
                    PInvoke.CoRegisterMessageFilter(this, out _);
                    threadStarted.Set();
                    action();
                }
                catch (Exception e)
                {
                    GlobalExceptionHandler.LogError(e);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            threadStarted.WaitOne();
        }

        // IMessageFilter
        public uint HandleInComingCall(uint dwCallType, HTASK htaskCaller, uint dwTickCount, in INTERFACEINFO lpInterfaceInfo) { return (uint)SERVERCALL.SERVERCALL_REJECTED; }
        public uint RetryRejectedCall(HTASK htaskCallee, uint dwTickCount, uint dwRejectType) { return 100; }
        public uint MessagePending(HTASK htaskCallee, uint dwTickCount, uint dwPendingType) { return (uint)PENDINGMSG.PENDINGMSG_WAITNOPROCESS; }

        unsafe uint IMessageFilter.HandleInComingCall(uint dwCallType, HTASK htaskCaller, uint dwTickCount, in INTERFACEINFO lpInterfaceInfo) => HandleInComingCall(dwCallType, htaskCaller, dwTickCount, lpInterfaceInfo);

        private void CompleteSave()
        {
            var completed = IsCurrentSaveCompleted;

            _currentSave = null;

            if (completed)
            {
                AfterSave?.Invoke(_doc.InnerObject);
            }
        }
    }
}
