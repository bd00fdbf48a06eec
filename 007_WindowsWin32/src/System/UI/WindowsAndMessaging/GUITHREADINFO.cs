using System.CodeDom.Compiler;
using Windows.Win32.Foundation;

namespace Windows.Win32.UI.WindowsAndMessaging
{
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public struct GUITHREADINFO
    {
        public uint cbSize;
        public GUITHREADINFO_FLAGS flags;
        public HWND hwndActive;
        public HWND hwndFocus;
        public HWND hwndCapture;
        public HWND hwndMenuOwner;
        public HWND hwndMoveSize;
        public HWND hwndCaret;
        public RECT rcCaret;
    }
}
