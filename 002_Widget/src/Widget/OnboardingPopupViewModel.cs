/*
 * Supplies the content of a three-page carousel onboarding popup and marks it as shown in app
 * settings. Each page has a title, body text and an animated image loaded from the application's
 * site of origin. Paging is handled by the base class, which calls these overrides.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using PRITENO.UI;
using BrideDor.Utils;
using SD = System.Diagnostics;
using CalnoVex;
using ZallaFen.Views;
using MelmeFen.Utils;
using SW = System.Windows;
using System;


namespace ZallaFen.Widget
{
    public class OnboardingPopupViewModel : CarouselPopupViewModel
    {

        protected override string Name { get { return "Onboarding Popup"; } }

        protected override IEnumerable<CarouselPopupPage> GetPages()
        {
            // The order of this array is the order the carousel shows the pages. Title and Content
            // are arrays of Run, so a page can mix separately formatted text spans.
            return new[]
            {
                new CarouselPopupPage
                {
                    Title = new Run[] { new Run("TelroRia is now active") },
                    Content = new Run[] { new Run("The icon turns pink when suggestions are found. Click the icon to see and accept any changes.") },
                    MediaSource = new Uri("pack://siteoforigin:,,,/Content/step-1-errors.gif")
                },
                new CarouselPopupPage
                {
                    Title = new Run[] { new Run($"Hide suggestions to focus") },
                    Content = new Run[] { new Run($"Click the \"eye\" icon to hide suggestions. Re-enable them by simply clicking the icon again.") },
                    MediaSource = new Uri("pack://siteoforigin:,,,/Content/step-2-focus.gif")
                },
                new CarouselPopupPage
                {
                    Title = new Run[] { new Run($"Access in-depth reports") },
                    Content = new Run[] { new Run($"Click the \"reports\" icon to access 25+ in-depth writing analyses. Improve readability, pacing, repetitions, and more.") },
                    MediaSource = new Uri("pack://siteoforigin:,,,/Content/step-3-reports.gif")
                },
            };
        }
        /// <summary>
        /// Only sets the flag on the passed settings object and does not save it here.
        /// </summary>
        protected override void MarkAsShown(AppSettings settings)
        {
            settings.HasShownWidgetOnboarding2 = true;
        }

    }
}
