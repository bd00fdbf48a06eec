/*
 * Holds add-in-wide state for Word as one shared instance. It owns the PwaService, whose errors
 * are shown as dialogs through the TaskRunner, and it authenticates the user, recording a
 * successful first load. Selection changes reach the per-window logic in two ways: a timer tick
 * that polls the active window's selection, and a handler for Word Selection objects that finds
 * the window owning the selection's document. DisposeInternal releases the timer, the messenger
 * registrations and the task pane manager.
 */
using System;
using System.Windows.Forms;
using ManagedOffice;
using BrideDor;
using BrideDor.ApplicationShared;
using BrideDor.InlineAssistant;
using BrideDor.Messages;
using BrideDor.PritenoService;
using BrideDor.ViewModels.SettingsPriteno;
using BrideDor.Views.Controls;
using BrideDor.Views.Dialogs.SettingsControl;
using CalnoVex;
using MelmeFen.Utils;

namespace MiviDor
{
    internal partial class WordAddIn : IDisposable, ITaskPaneSettings
    {
        private TaskPaneManager _taskPaneManager;
        private Timer _selectionChangedTimer;
        /// <summary>
        /// Guards against a tick starting while the previous one is still running; the field below
        /// makes sure only the first tick exception is logged.
        /// </summary>
        private bool _tmrBusy;
        private bool _tmrIsExceptionLogged;
        /// <summary>
        /// Reentrancy guard for OnLoginRequested.
        /// </summary>
        private bool _handlingLoginRequest;

        /// <summary>
        /// Created once during type initialization and shared by every caller.
        /// </summary>
        public static WordAddIn Current { get; } = new WordAddIn();

        public WordAddIn()
        {
            PwaService = new PwaService();
            // Service errors go to ErrorReceived, which shows them in a dialog.
            PwaService.OnError = ErrorReceived;
        }

        public PwaService PwaService { get; }
        public bool IsInitialized { get; private set; }

        internal TaskPaneManager TaskPaneManager => _taskPaneManager;

        public void ShowSettingsDialog()
        {
            var viewModel = new SettingsViewModel(PwaService);
            var dialog = new WinSettings(viewModel);
            dialog.ShowDialog();
        }

        private void InitializeInternal()
        {
            // Passes the lookup as a delegate, so the active window is resolved each time it is
            // invoked rather than fixed now.
            InlineAssistantManager.Instance.Initialize(GetActiveWindow);
            InlineAssistantManager.Instance.RemoveSnippetContextMenuItems();
        }

        [LogAndIgnoreException]
        public void Dispose()
        {
            DisposeInternal();
        }

        private void DisposeInternal()
        {
            _selectionChangedTimer?.Dispose();
            // Removes every messenger registration made for this instance, so no messages reach it
            // after disposal.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister(this);
            _taskPaneManager?.Dispose();
        }

        // returns true when authentication was successful
        public bool AuthenticateUser()
        {
            var settings = PwaSettings.Instance;
            // A missing IsFirstLoad value counts as a first load.
            var isFirstLoad = settings.IsFirstLoad ?? true;

            // Only a result equal to true counts as success.
            bool success = TalroMex.Authenticator.Current.AuthenticateUser(false) is true;

            if (success)
            {
                // The flag is cleared and saved only after a successful authentication, so a
                // failed first attempt leaves it set for the next try.
                if (isFirstLoad)
                {
                    settings.IsFirstLoad = false;
                    settings.Save();
                }
            }

            return success;
        }

        public int GetTaskPaneWidth(EvleLio.Settings.UserSettings userSettings)
        {
            return userSettings.TaskPaneWordWidth;
        }

        public void SetTaskPaneWidth(EvleLio.Settings.UserSettings userSettings, int value)
        {
            userSettings.TaskPaneWordWidth = value;
        }

        public void OnLoginRequested(LoginRequestedMessage m)
        {
            // A login request that arrives while one is already being handled, for example one
            // raised during AuthenticateUser, is dropped.
            if (_handlingLoginRequest)
                return;

            _handlingLoginRequest = true;

            try
            {
                var session = AuthenticationService.Current.Session;
                // Marks any current session invalid so that AuthenticateUser runs against a stale
                // session rather than reusing it.
                if (session != null)
                    session.IsInvalid = true;

                AuthenticateUser();
            }
            finally
            {
                // Reset in finally so that an exception does not block every later login request.
                _handlingLoginRequest = false;
            }
        }

        private void SelectionChangedTimer_Tick(object sender, EventArgs e)
        {
            if (_tmrBusy || !DocumentWindowManager.Current.HasDocumentWindows)
                return;

            _tmrBusy = true;
            try
            {
                // The using declarations release the window and selection wrappers when the tick
                // ends.
                using var appWindow = ManagedApplication.Current.ActiveWindow;
                if (appWindow != null)
                {
                    using var selection = appWindow.Selection;
                    if (selection != null)
                    {
                        var window = DocumentWindowManager.Current.GetByWindow(appWindow.ManagedObject);
                        if (window != null)
                        {
                            window.AnalysisManager.CheckSelectionChange(selection);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the first failure is logged; later ones are swallowed so a fault that
                // repeats on every tick does not flood the log.
                if (!_tmrIsExceptionLogged)
                {
                    _tmrIsExceptionLogged = true;
                    GlobalExceptionHandler.LogError(ex, null, null);
                }
            }
            finally
            {
                // Cleared even after an exception, so the next tick can run.
                _tmrBusy = false;
            }
        }

        private void OnWindowSelectionChange(Microsoft.Office.Interop.Word.Selection Sel)
        {
            using var managedSel = new ManagedSelection(Sel, true);

            using var doc = managedSel.Document;
            var window = DocumentWindowManager.Current.GetByDocument(doc.ManagedObject);

            // Selections in documents without a tracked window are ignored.
            window?.OnSelectionChange(managedSel);
        }

        private MelmeFen.HighlightsOverlay.IOverlaidWindow GetActiveWindow()
        {
            var window = DocumentWindowManager.Current.ActiveDocumentWindow;
            // Returns null when there is no active document window or it has no analysis manager.
            return window?.AnalysisManager?.OverlaidWindow;
        }

        [LogAndIgnoreException]
        private void ErrorReceived(string message)
        {
            ErrorReceivedInternal(message);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        private void ErrorReceivedInternal(string message)
        {
            // The dialog is queued on the TaskRunner instead of being shown here; the local
            // function captures message for later display.
            TaskRunner.Instance.BeginInvoke(() => ShowErrorDialog(), false);

            void ShowErrorDialog()
            {
                var dialog = new ContentDialog()
                {
                    Title = "Error",
                    Content = message,
                    PrimaryButtonText = "Dismiss",
                };
                dialog.ShowDialog();
            }
        }

    }
}
