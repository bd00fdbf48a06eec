namespace MelmeFen.Utils
{
    using System;
    using System.Drawing;
    using MelmeFen.HighlightsOverlay;

    /// <summary>
    /// Listens to an IA2 editor's window for clicks (through <see cref="RawInputManager"/>). The editor follows its own
    /// position through the caret's location changes, so this raises no position or scroll changes.
    /// </summary>
    class IA2TextEditorListener : ITextEditorListener
    {
        private readonly IntPtr _hwnd;

        private IA2TextEditorListener(IA2TextEditor textEditor)
        {
            _hwnd = textEditor.Hwnd;
            RawInputManager.Current.MouseLeftButtonDown += OnMouseLeftButtonDown;
            RawInputManager.Current.MouseLeftButtonUp += OnMouseLeftButtonUp;
        }

        public event EventHandler<PositionChangedEventArgs> PositionChanged { add { } remove { } }

        public event EventHandler<ScrollEventArgs> Scroll { add { } remove { } }

        public event EventHandler<Point> MouseLeftButtonDown;

        public event EventHandler<Point> MouseLeftButtonUp;

        public event EventHandler<Point> MouseRightButtonDown { add { } remove { } }

        public static IA2TextEditorListener Get(IA2TextEditor textEditor, nint parentHwnd)
        {
            return new IA2TextEditorListener(textEditor);
        }

        public void Refresh()
        {
        }

        public void Dispose()
        {
            RawInputManager.Current.MouseLeftButtonDown -= OnMouseLeftButtonDown;
            RawInputManager.Current.MouseLeftButtonUp -= OnMouseLeftButtonUp;
        }

        private void OnMouseLeftButtonDown(object sender, RawInputMouseEventArgs e)
        {
            if (!e.Handled && e.Hwnd == _hwnd)
            {
                MouseLeftButtonDown?.Invoke(this, e.Location);
            }
        }

        private void OnMouseLeftButtonUp(object sender, RawInputMouseEventArgs e)
        {
            if (!e.Handled && e.Hwnd == _hwnd)
            {
                MouseLeftButtonUp?.Invoke(this, e.Location);
            }
        }
    }
}
