using ManagedOffice;

namespace BrideDor.Rephrase
{
    /// <summary>
    /// The Office side of <see cref="RephraseManager"/> (which lives in Priteno.Core and cannot see Word's selection).
    /// </summary>
    public static class RephraseManagerExtensions
    {
        /// <summary>
        /// Word's selection moved: the user left the rephrased text, so the rephrase popup closes; a selection of text gets the
        /// rephrase toolbar once it rests.
        /// </summary>
        public static void HandleSelectionChange(this RephraseManager rephraseManager, ManagedSelection selection)
        {
            rephraseManager.HandleSelectionChange(selection.Start != selection.End ? selection.Range : null);
        }
    }
}
