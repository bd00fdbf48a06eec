/*
 * A side panel for running reports that builds a ReportsPanelViewModel from the editor and the
 * parent window and uses it as its DataContext. The report name text binds separately to the
 * editor's ReportManager. The view model's State chooses which named visual state the panel shows,
 * and that state is applied once at construction, again on each State change, and again whenever
 * the panel becomes visible. Show, close and dispose calls are passed on to the view model. Clicks
 * on legacy list items start either a summary report or an ordinary report run.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZallaFen.ViewModels;

namespace ZallaFen.Views
{
    /// <summary>
    /// Interaction logic for ReportsPanel.xaml
    /// </summary>
    public partial class ReportsPanel : UserControl, ISidePanel, IDisposable
    {
        private readonly IAttachedEditor _editor;
        private readonly Window _parentWindow;

        public ReportsPanel(IAttachedEditor editor, Window parentWindow)
        {
            InitializeComponent();
            this._editor = editor;
            this._parentWindow = parentWindow;
            this.ReportNameTextBlock.DataContext = this._editor.ReportManager;

            this.VM = new ReportsPanelViewModel(this._editor, this._parentWindow);
            // The handler is attached before the first UpdateVisualState call below, so the
            // initial state is shown and every later State change is picked up.
            this.VM.PropertyChanged += this.VM_PropertyChanged;

            this.DataContext = this.VM;

            IsVisibleChanged += OnIsVisibleChanged;

            UpdateVisualState();
        }

        public ReportsPanelViewModel VM { get; }

        public event EventHandler? DragMove;

        public void Dispose()
        {
            this.VM.Cleanup();
        }

        public void OnShow()
        {
            this.VM.OnShow();
        }

        public void OnClose()
        {
            this.VM.OnClose();
        }

        private void Header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove?.Invoke(this, EventArgs.Empty);
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            _parentWindow.Hide();
        }

        private void ReportListLegacy_ItemClick(object sender, ReportListItemClickEventArgsLegacy e)
        {
            // The return keeps a summary item from also being run as an ordinary report; summary
            // items must carry a SummaryKind, because Value throws when it is null.
            if (e.Item.IsSummary)
            {
                this.VM.RunSummaryReport(e.Item.SummaryKind.Value, e.Item.Id);
                return;
            }

            this.VM.RunReportAsync(e.Item.Id, e.Item.Name);
        }

        private void VM_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(this.VM.State))
            {
                UpdateVisualState();
            }
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the change to visible re-applies the state; hiding the panel does nothing.
            if (IsVisible)
            {
                UpdateVisualState();
            }
        }

        private void UpdateVisualState()
        {
            // Each state maps to a named element in the markup, and a state with no mapping throws
            // instead of leaving the previous visual state shown.
            var visualState = this.VM.State switch
                {
                    ReportsPanelState.List => this.List,
                    ReportsPanelState.Loading => this.Loading,
                    ReportsPanelState.Details => this.Details,
                    ReportsPanelState.DocumentEmpty => this.DocumentEmpty,
                    ReportsPanelState.Error => this.Error,
                    ReportsPanelState.NotSupported => this.NotSupported,
                    _ => throw new InvalidOperationException(),
                };

            // With useTransitions set to false, the switch happens at once, without any animated
            // transition.
            VisualStateManager.GoToElementState(this, visualState.Name, useTransitions: false);
        }
    }
}
