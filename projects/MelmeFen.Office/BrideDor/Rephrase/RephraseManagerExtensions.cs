using ManagedOffice;

namespace BrideDor.Rephrase
{
    /// <summary>
    /// The Office side of <see cref="RephraseManager"/> (which lives in Priteno.Core and cannot see Word's selection).
    /// </summary>
    public static class RephraseManagerExtensions
    {
        /// <summary>Word's selection moved: the user left the rephrased text, so the rephrase popup closes.</summary>
        public static void HandleSelectionChange(this RephraseManager rephraseManager, ManagedSelection selection)
        {
            rephraseManager.CloseRephraseToolbar();
        }
    }
}
