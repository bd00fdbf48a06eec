using System;
using System.Windows.Input;
using BrideDor.StoryEdit;

namespace BrideDor.Views
{
    /// <summary>The Word add-in's fake door: a <see cref="FakeDoorView"/> over <see cref="FakeDoorViewModel"/> in a dialog, which Back and Close close.</summary>
    public partial class FakeDoorDialog
    {
        public FakeDoorDialog(FakeDoorViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        private void View_DragMoveRequested(object sender, EventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }

        private void View_CloseRequested(object sender, EventArgs e) => Close();
    }
}
