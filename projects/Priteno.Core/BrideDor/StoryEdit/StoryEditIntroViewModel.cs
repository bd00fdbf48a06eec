using System;
using GalaSoft.MvvmLight;

namespace BrideDor.StoryEdit
{
    /// <summary>The states of a story-edit intro (the view's visual states).</summary>
    public enum StoryEditIntroPopupState
    {
        Loading,
        CheckingCredits,
        CheckingDocument,
        HasCredits,
        NoCreditsFree,
        NoCreditsPremium,
        TryAgain,
        ErrorToDismiss,
        EmptyDocument,
    }

    /// <summary>
    /// The intro shown before a story-edit report runs on the server: it checks the document and the user's credits
    /// (<see cref="State"/>), raises <see cref="GenerationStarted"/> once the report is asked for (the feedback history
    /// then shows it) and <see cref="Dismissed"/> when the user goes back.
    /// </summary>
    public abstract class StoryEditIntroViewModel : ViewModelBase
    {
        private StoryEditIntroPopupState _state;

        public StoryEditIntroPopupState State
        {
            get => _state;
            protected set => Set(ref _state, value);
        }

        public event EventHandler GenerationStarted;

        public event EventHandler Dismissed;

        protected void OnGenerationStarted() => GenerationStarted?.Invoke(this, EventArgs.Empty);

        protected void Dismiss() => Dismissed?.Invoke(this, EventArgs.Empty);
    }
}
