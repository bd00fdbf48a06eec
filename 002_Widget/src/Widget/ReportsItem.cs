/*
 * Widget button that opens or closes the reports panel of the editor taken from its DataContext,
 * or shows a no-text tip when no editor is attached. Setting IsReportsPanelOpen raises activate or
 * deactivate requests on the base class, so the widget follows the panel state.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using BrideDor.Utils;
using ZallaFen.Views;
using MelmeFen.Utils;
using CalnoVex;

namespace ZallaFen.Widget
{
    public class ReportsItem : WidgetItemBase
    {
        public static readonly DependencyProperty IsReportsPanelOpenProperty = DependencyProperty.Register(
            "IsReportsPanelOpen",
            typeof(bool),
            typeof(ReportsItem),
            new PropertyMetadata(OnIsReportsPanelOpenChanged));
        private readonly NoTextTipManager _noTextTipManager;

        static ReportsItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportsItem), new FrameworkPropertyMetadata(typeof(ReportsItem)));
        }

        public ReportsItem()
        {
            _noTextTipManager = new NoTextTipManager(this);
            DataContextChanged += OnDataContextChanged;
            Click += OnClick;
        }

        public bool IsReportsPanelOpen
        {
            get { return (bool)GetValue(IsReportsPanelOpenProperty); }
            set { SetValue(IsReportsPanelOpenProperty, value); }
        }

        private static void OnIsReportsPanelOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ReportsItem)d).OnIsReportsPanelOpenChanged();
        }

        private void OnIsReportsPanelOpenChanged()
        {
            if (IsReportsPanelOpen)
            {
                OnRequestActivate();
            }
            else
            {
                OnRequestDeactivate();
            }
        }

        /// <summary>
        /// Null whenever the DataContext is not an IAttachedEditor, which sends clicks to the tip
        /// manager.
        /// </summary>
        private IAttachedEditor Editor { get; set; }

        public override void Dispose()
        {
            base.Dispose();
            DataContextChanged -= OnDataContextChanged;
            Editor = null;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Editor = DataContext as IAttachedEditor;
        }

        /// <summary>
        /// The toggle direction comes from IsReportsPanelOpen, not from the editor, so that
        /// property must mirror the real panel state for clicks to open and close correctly.
        /// </summary>
        private void OnClick(object sender, RoutedEventArgs e)
        {
            if (Editor != null)
            {
                if (IsReportsPanelOpen)
                {
                    TrackUIAction("Close ReportSideBar");
                    Editor.CloseReportsPanel();
                }
                else
                {
                    TrackUIAction("Open Reports Panel");
                    // The open call is not awaited, so the handler returns before the panel
                    // finishes opening.
                    Editor.ShowReportsPanelAsync(true);
                }
            }
            else
            {
                _noTextTipManager.HandleClick();
            }

            // Handled stops the click from reaching parent elements.
            e.Handled = true;
        }

    }
}
