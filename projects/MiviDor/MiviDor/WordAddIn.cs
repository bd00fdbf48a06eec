using System;
using System.Windows.Forms;
using BrideDor.ApplicationShared;
using BrideDor.Messages;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Office.Tools;

namespace MiviDor
{
    // WordAddIn's Initialize, which
    // ThisAddIn's startup calls, as OutlookAddIn.Initialize does for Outlook: the task pane manager, the 500 ms
    // selection timer (SelectionChangedTimer_Tick) and the sign-in request message (OnLoginRequested, which Dispose
    // unregisters); and here Word's WindowSelectionChange, whose handler is this class's OnWindowSelectionChange, and
    // InitializeInternal (the inline assistant).
    internal partial class WordAddIn
    {
        public void Initialize(CustomTaskPaneCollection taskPanes, Microsoft.Office.Interop.Word.Application application)
        {
            if (taskPanes == null) throw new ArgumentNullException(nameof(taskPanes));
            if (IsInitialized) throw new InvalidOperationException();

            _taskPaneManager = new TaskPaneManager(taskPanes, this);

            _selectionChangedTimer = new Timer { Interval = 500 };
            _selectionChangedTimer.Tick += SelectionChangedTimer_Tick;
            _selectionChangedTimer.Start();

            Messenger.Default.Register<LoginRequestedMessage>(this, OnLoginRequested);
            application.WindowSelectionChange += OnWindowSelectionChange;

            InitializeInternal();
            IsInitialized = true;
        }
    }
}
