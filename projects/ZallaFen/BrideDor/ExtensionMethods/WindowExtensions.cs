using System.Windows;
using System.Windows.Interop;

namespace BrideDor.ExtensionMethods
{
    public static class WindowExtensions
    {
        /// <summary>The window's handle; 0 until it has one.</summary>
        public static nint GetHwnd(this Window window) => new WindowInteropHelper(window).Handle;
    }
}
