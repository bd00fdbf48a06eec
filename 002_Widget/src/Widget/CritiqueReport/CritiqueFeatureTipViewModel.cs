/*
 * Feature tip for critique reports whose title, text, animated image and help article depend on
 * whether the user is premium. The flag is kept so that the Learn more button opens the article
 * matching the text that was shown.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Documents;
using CalnoVex;

namespace ZallaFen.Widget
{
    public class CritiqueFeatureTipViewModel : FeatureTipViewModel
    {
        private readonly bool _isUserPremium;

        public CritiqueFeatureTipViewModel(bool isUserPremium)
        {
            _isUserPremium = isUserPremium;

            // Both branches set Title, Content and HeroImage, while HeroImageHeight keeps the base
            // default of 206.
            if (_isUserPremium)
            {
                Title = "New: Feedback History";
                Content = new[]
                {
                    new Run("All "),
                    new Run("Critique Reports") { FontWeight = FontWeights.SemiBold },
                    new Run(" you run to receive feedback on your chapter will now be stored in "),
                    new Run("Feedback History.") { FontWeight = FontWeights.SemiBold },
                };
                // A siteoforigin pack URI resolves against the application's launch location, so
                // the GIF must exist there as a loose file in the Content folder rather than as an
                // embedded resource.
                HeroImage = new Uri("pack://siteoforigin:,,,/Content/critique-existing-user.gif");
            }
            else
            {
                Title = "Get chapter-level feedback";
                Content = new[]
                {
                    new Run("Run "),
                    new Run("Critique Reports") { FontWeight = FontWeights.SemiBold },
                    new Run(" to get feedback on your story’s strengths and areas for improvement. All feedback will be stored in "),
                    new Run("Feedback History.") { FontWeight = FontWeights.SemiBold },
                };
                HeroImage = new Uri("pack://siteoforigin:,,,/Content/critique-new-user.gif");
            }

            ActionButtonContent = "Learn more";
        }

        protected override void PrimaryButtonCommand_Execute()
        {
            AppInsights.TrackEvent(
                ProductMetricsType.Event,
                "Learn More",
                ProductMetricsLocation.CritiqueReportsTip);

            // The event is tracked before the article opens, so it is recorded even if starting
            // the process throws.
            Process.Start(_isUserPremium
                ? "https://help.telroria.com/article/275-can-i-download-and-save-my-critique-report"
                : "https://help.telroria.com/article/270-what-is-the-critique-report");
        }
    }
}
