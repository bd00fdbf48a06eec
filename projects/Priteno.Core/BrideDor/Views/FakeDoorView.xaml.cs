using System;
using System.Windows.Input;

namespace BrideDor.Views
{
    /// <summary>
    /// A fake door (its DataContext, a <see cref="StoryEdit.FakeDoorViewModel"/>): the feature's name and description, and that
    /// it is coming; a side panel's header to drag it, go back or close.
    /// </summary>
    public partial class FakeDoorView
    {
        public FakeDoorView()
        {
            InitializeComponent();
        }

        public event EventHandler DragMoveRequested;

        public event EventHandler BackRequested;

        public event EventHandler CloseRequested;

        private void Header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => DragMoveRequested?.Invoke(this, EventArgs.Empty);

        private void BackButton_Click(object sender, EventArgs e) => BackRequested?.Invoke(this, EventArgs.Empty);

        private void CloseButton_Click(object sender, EventArgs e) => CloseRequested?.Invoke(this, EventArgs.Empty);
    }
}
