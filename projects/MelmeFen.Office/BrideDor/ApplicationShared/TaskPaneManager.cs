using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using BrideDor.StoryEdit;
using BrideDor.ViewModels;
using BrideDor.Views.Real_time;
using EvleLio.Settings;
using ManagedOffice;
using MelmeFen.HighlightsOverlay;
using Microsoft.Office.Tools;

namespace BrideDor.ApplicationShared
{
    /// <summary>
    /// The add-in's task panes, one for each document window, over the window's <see cref="AnalysisViewModel"/>: a
    /// <see cref="RealtimeSidebar"/> (the realtime check's or a report's tags, the one at the caret selected), or, while the
    /// feedback history is open, the <see cref="ReportsArchiveView"/> or the docked report's <see cref="DockedReportView"/>. It
    /// keeps the panes' width in the user's settings and tells when a pane is shown or hidden.
    /// </summary>
    public class TaskPaneManager : IDisposable
    {
        private const string Title = "TelroRia";
        private readonly CustomTaskPaneCollection _taskPanes;
        private readonly ITaskPaneSettings _settings;
        private readonly List<OurCustomTaskPane> _panes = new List<OurCustomTaskPane>();

        public TaskPaneManager(CustomTaskPaneCollection taskPanes, ITaskPaneSettings settings)
        {
            _taskPanes = taskPanes ?? throw new ArgumentNullException(nameof(taskPanes));
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
        }

        public event EventHandler<TaskPaneVisibilityChangedEventArgs> TaskPaneVisibilityChanged;

        /// <summary>Creates a hidden pane in <paramref name="window"/> (Word's window, Outlook's explorer or inspector).</summary>
        public CustomTaskPane CreateTaskPane(ManagedObject window)
        {
            var control = new UserControl();
            control.Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = new PaneContent() });
            var pane = _taskPanes.Add(control, Title, window.InnerObject);
            pane.Visible = false;
            return pane;
        }

        /// <summary>Shows <paramref name="vm"/> in <paramref name="pane"/> and makes the highlight overlay of <paramref name="window"/>.</summary>
        public OurCustomTaskPane AddTaskPane(CustomTaskPane pane, AnalysisViewModel vm, IOverlaidWindow window)
        {
            var taskPane = new OurCustomTaskPane(pane, vm, window, new HighlightOverlay(window, vm.TagCache, vm.Interactions));
            var content = GetContent(taskPane);
            content.DataContext = vm;
            content.Archive.OpenReportRequested += (s, item) => vm.OpenReportHistoryItem(item);
            content.Archive.RunCritiqueRequested += (s, e) => vm.RunCritique();
            content.Archive.BackRequested += (s, e) => vm.CloseFeedbackHistory();
            content.Archive.CloseRequested += (s, e) => CloseFeedbackHistory(pane, vm);
            content.Docked.CloseRequested += (s, e) => CloseFeedbackHistory(pane, vm);
            vm.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(vm.IsFeedbackHistoryOpen) || e.PropertyName == nameof(vm.DockedReport))
                    content.Dispatcher.BeginInvoke(new Action(content.Update));
                if (e.PropertyName == nameof(vm.CurrentTag))
                    content.Dispatcher.BeginInvoke(new Action(() => content.Sidebar.ScrollIntoView(vm.CurrentTag)));
            };
            pane.VisibleChanged += OnVisibleChanged;
            _panes.Add(taskPane);
            return taskPane;
        }

        public void RemoveTaskPane(OurCustomTaskPane taskPane)
        {
            if (!_panes.Remove(taskPane))
                return;
            taskPane.Pane.VisibleChanged -= OnVisibleChanged;
            var content = GetContent(taskPane);
            content.DataContext = null;
            content.Archive.Dispose();
            content.Docked.Dispose();
            taskPane.Overlay.Dispose();
            _taskPanes.Remove(taskPane.Pane);
        }

        /// <summary>Shows the pane at the width the user left it; <paramref name="shouldActivate"/> is Outlook's name for <paramref name="initialOpen"/>.</summary>
        public void ShowTaskPane(CustomTaskPane pane, AnalysisViewModel vm, bool initialOpen = false, bool shouldActivate = false)
        {
            if (pane == null || pane.Visible)
                return;
            pane.Width = _settings.GetTaskPaneWidth(SettingsProvider.LoadSettings());
            pane.Visible = true;
        }

        /// <summary>Hides the pane and keeps its width for the next time.</summary>
        public void HideTaskPane(CustomTaskPane pane)
        {
            if (pane == null || !pane.Visible)
                return;
            var userSettings = SettingsProvider.LoadSettings();
            _settings.SetTaskPaneWidth(userSettings, pane.Width);
            SettingsProvider.SaveSettings(userSettings);
            pane.Visible = false;
        }

        public void Dispose()
        {
            foreach (var taskPane in _panes.ToList())
                RemoveTaskPane(taskPane);
        }

        private void OnVisibleChanged(object sender, EventArgs e)
        {
            var taskPane = _panes.FirstOrDefault(p => p.Pane == sender);
            if (taskPane != null)
                TaskPaneVisibilityChanged?.Invoke(this, new TaskPaneVisibilityChangedEventArgs(taskPane.Model, taskPane.Pane.Visible));
        }

        private void CloseFeedbackHistory(CustomTaskPane pane, AnalysisViewModel vm)
        {
            HideTaskPane(pane);
            vm.CloseFeedbackHistory();
        }

        private static PaneContent GetContent(OurCustomTaskPane taskPane) =>
            (PaneContent)((ElementHost)taskPane.Pane.Control.Controls[0]).Child;

        /// <summary>A pane's views, of which it shows the one its DataContext (the <see cref="AnalysisViewModel"/>) holds.</summary>
        private sealed class PaneContent : System.Windows.Controls.Grid
        {
            public readonly RealtimeSidebar Sidebar = new RealtimeSidebar();
            public readonly ReportsArchiveView Archive = new ReportsArchiveView();
            public readonly DockedReportView Docked = new DockedReportView();

            public PaneContent()
            {
                Children.Add(Sidebar);
                Children.Add(Archive);
                Children.Add(Docked);
                DataContextChanged += (s, e) => Update();
            }

            public void Update()
            {
                var vm = DataContext as AnalysisViewModel;
                var historyOpen = vm?.IsFeedbackHistoryOpen == true;
                Docked.DataContext = historyOpen ? vm.DockedReport : null;
                Sidebar.Visibility = historyOpen ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                Archive.Visibility = historyOpen && vm.DockedReport == null ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                Docked.Visibility = historyOpen && vm.DockedReport != null ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }
    }
}
