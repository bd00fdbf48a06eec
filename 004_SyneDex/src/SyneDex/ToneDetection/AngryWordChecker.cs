/*
 * Shows the anger warning before a send, but only when several conditions hold in order. The user
 * must have blocking enabled, the active window's realtime analysis must be on, and tone
 * calculation must have finished with a swearing or anger tone.
 */
using System.Linq;
using BrideDor;

namespace SyneDex
{
    public class AngryWordChecker
    {
        #region Methods

        /// <summary>
        /// Each early exit returns false. True is returned only when the warning was shown and its
        /// dialog result was not true.
        /// </summary>
        public bool Check()
        {
            var user = BrideDor.PritenoService.AuthenticationService.Current.User;

            if (!user.BlockSendingAngryEmails)
            {
                return false;
            }

            var analyser = OutlookWindowManager.Current.ActiveWindow?.AnalysisManager;

            if (analyser == null || !analyser.IsRealtimeOn)
            {
                return false;
            }

            var toneGoal = analyser.VM?.GoalsVM?.ToneGoal;

            if (toneGoal == null || toneGoal.IsCalculating)
            {
                return false;
            }

            bool isAngry = toneGoal.Tones.Any(tone => tone.Name == "ToneSwearing" || tone.Name == "ToneAnger");

            if (isAngry)
            {
                var dialog = new AngerAlertDialog();
                var result = dialog.ShowDialog();
                // Example: a dialog result of true gives GetValueOrDefault true, so send is false.
                // A result of false or null gives send true.
                bool send = !result.GetValueOrDefault();

                // The opt-out is applied whatever the dialog result was, and the returned task is
                // not awaited.
                if (dialog.DoNotShowAgain)
                {
                    // We don't need to wait for this one to finish
                    var _ = user.SetBlockSendingAngryEmailsAsync(false);
                }

                return send;
            }

            return false;
        }

        #endregion Methods
    }
}
