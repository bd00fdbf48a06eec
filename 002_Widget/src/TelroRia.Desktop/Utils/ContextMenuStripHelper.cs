/*
 * Shows a ContextMenuStrip through WinForms' non-public ShowInTaskbar instance method, bound once
 * by reflection in the static constructor. If binding fails, the error is logged and Show(x, y) is
 * used instead, with the same screen coordinates.
 */
using PRITENO.UI;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace ZallaFen
{
    static class ContextMenuStripHelper
    {
        private static readonly Action<ContextMenuStrip, int, int> _ShowInTaskbar;
        static ContextMenuStripHelper()
        {
            try
            {
                _ShowInTaskbar = DelegateHelper.CreateDelegate<Action<ContextMenuStrip, int, int>>(typeof(ContextMenuStrip), "ShowInTaskbar", BindingFlags.NonPublic | BindingFlags.Instance);
            }
            catch (Exception ex)
            {       
                CalnoVex.GlobalExceptionHandler.LogError(ex);
            }
        }

        internal static void ShowInTaskbar(this ContextMenuStrip This, int x, int y)
        {
            if(_ShowInTaskbar != null)
            {
                _ShowInTaskbar(This, x, y);
            }
            else
            {
                This.Show(x, y);
            }
        }
    }
}
