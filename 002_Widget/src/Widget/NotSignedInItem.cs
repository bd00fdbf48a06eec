/*
 * Widget button that is visible only while the user is not signed in. Clicking it records a
 * metrics event and then starts the sign-in flow.
 */
using System.Windows;
using System.Windows.Threading;
using PRITENO.UI;
using ZallaFen.Views;
using BrideDor.Utils;
using CalnoVex;
using MelmeFen.Utils;

namespace ZallaFen.Widget
{
    public class NotSignedInItem : WidgetItemBase, IWidgetItem
    {
        static NotSignedInItem()
        {
            // Points default style lookup at this type so its own themed template is used instead
            // of the base class template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NotSignedInItem), new FrameworkPropertyMetadata(typeof(NotSignedInItem)));
        }

        public NotSignedInItem()
        {
            Click += OnClick;
        }

        protected override bool DetermineVisibility()
        {
            return !AuthService.IsSignedIn;
        }

        private void OnClick(object sender, RoutedEventArgs e)
        {
            // track click event
            AppInsights.TrackEvent(ProductMetricsType.AppClick, "Open Login Page", ProductMetricsLocation.Widget, null, null, false);
            TalroMex.Authenticator.Current.AuthenticateUser(false);
        }
    }
}
