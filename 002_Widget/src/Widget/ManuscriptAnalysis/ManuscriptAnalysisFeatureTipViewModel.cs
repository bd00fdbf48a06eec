/*
 * Feature tip for manuscript analysis with a fixed title and a hero image height of 204. Its body
 * text adds a free-credit line for premium users.
 */
using System;
using System.Windows;
using System.Windows.Documents;

namespace ZallaFen.Widget
{
    public class ManuscriptAnalysisFeatureTipViewModel : FeatureTipViewModel
    {
        public ManuscriptAnalysisFeatureTipViewModel(bool isUserPremium)
        {
            Title = "New: Full Manuscript Analysis";
            HeroImageHeight = 204;
            HeroImage = new Uri("pack://siteoforigin:,,,/Content/MA.gif");

            if (isUserPremium)
            {
                // An explicit Inline[] is needed because Run and LineBreak share no best type for
                // new[] to infer. The other branch infers Run[].
                Content = new Inline[]
                {
                    new Run("Get in-depth feedback on your whole story—in moments."),
                    new LineBreak(),
                    new Run("As a Premium user, you have "),
                    new Run("1 credit") { FontWeight = FontWeights.SemiBold },
                    new Run(" to try Manuscript Analysis for free."),
                };
            }
            else
            {
                Content = new[]
                {
                    new Run("Get in-depth feedback on your whole story—in moments."),
                };
            }
        }
    }
}
