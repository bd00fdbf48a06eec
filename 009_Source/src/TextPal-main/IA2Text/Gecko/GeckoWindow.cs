using AutomationCommon;
using ManagedIAccessible2;
using System.Windows.Forms;

namespace IA2Text.Gecko
{
    internal class GeckoWindow : IA2Window
    {
        private readonly bool IsThunderbirdComposeWindow;

        internal GeckoWindow(Accessible2 editor, IA2Application application)
            : base(editor, application)
        {
            IsThunderbirdComposeWindow = Application.EditorInfo.App == EditorApp.Thunderbird &&
                Accessible.GetValue(0) == "about:blank?compose"; // URL for new Composer windows
        }

        protected override bool GetActive()
        {
            if (IsThunderbirdComposeWindow)
            {
                // There is no other way to know the focus state of these window,
                // so we just assume it's the active composer.
                // This means it will only track the info needed for spell checking correctly
                // if the focused composer is the active one...
                return IsHwndFocused;
            }

            return base.GetActive();
        }
    }
}
