/*
 * Plain data struct with fields in declaration order; hWnd is pointer-sized.
 */
using System;

namespace Windows.Win32.UI.Shell
{
    public struct NOTIFYICONIDENTIFIER
    {
        public uint cbSize;
        public IntPtr hWnd;
        public uint uID;
        public Guid guidItem;
    }
}
