using System;
using System.Windows;
using System.Windows.Interop;

namespace BrideDor.Views.Controls
{
    /// <summary>How a <see cref="PwaWindow"/> is dressed.</summary>
    public enum PwaWindowStyle
    {
        Window,
        Dialog,
    }

    /// <summary>
    /// The program's window: a WPF window that knows its Win32 handle, its owner's handle (the add-ins' windows are owned by
    /// Office's windows) and its title bar's height.
    /// </summary>
    public class PwaWindow : Window
    {
        public static readonly DependencyProperty SystemMenuSizeProperty =
            DependencyProperty.Register(nameof(SystemMenuSize), typeof(double), typeof(PwaWindow), new PropertyMetadata(0d));

        public static readonly DependencyProperty PwaStyleProperty =
            DependencyProperty.Register(nameof(PwaStyle), typeof(PwaWindowStyle), typeof(PwaWindow), new PropertyMetadata(PwaWindowStyle.Dialog));

        /// <summary>The height of the title bar with the system menu.</summary>
        public double SystemMenuSize
        {
            get => (double)GetValue(SystemMenuSizeProperty);
            set => SetValue(SystemMenuSizeProperty, value);
        }

        public PwaWindowStyle PwaStyle
        {
            get => (PwaWindowStyle)GetValue(PwaStyleProperty);
            set => SetValue(PwaStyleProperty, value);
        }

        /// <summary>The window's Win32 handle (made on first use).</summary>
        public IntPtr Handle => new WindowInteropHelper(this).EnsureHandle();

        /// <summary>The Win32 window that owns this one, for owners that are no WPF window.</summary>
        public IntPtr OwnerHandle
        {
            get => new WindowInteropHelper(this).Owner;
            set => new WindowInteropHelper(this).Owner = value;
        }

        /// <summary>Puts the window's top left corner at a point of the screen given in device pixels (in the window's own units).</summary>
        public void MoveTo(System.Drawing.Point point)
        {
            var position = HwndSource.FromHwnd(Handle).CompositionTarget.TransformFromDevice.Transform(new Point(point.X, point.Y));
            Left = position.X;
            Top = position.Y;
        }
    }
}
