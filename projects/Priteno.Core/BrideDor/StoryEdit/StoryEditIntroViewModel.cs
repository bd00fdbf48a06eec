using System;
using GalaSoft.MvvmLight;

namespace BrideDor.StoryEdit
{
    /// <summary>The states of a story-edit intro (the view's visual states).</summary>
    public enum StoryEditIntroPopupState
    {
        Loading,
        CheckingDocument,
        ErrorToDismiss,
        EmptyDocument,
    }

    /// <summary>
    /// The intro shown before a story-edit report runs on the server: it checks the document (<see cref="State"/>) and
    /// raises <see cref="Dismissed"/> when the user goes back. The views show the feedback history on
    /// <see cref="GenerationStarted"/>, which nothing raises: the client has no API that starts a report.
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

        protected void Dismiss() => Dismissed?.Invoke(this, EventArgs.Empty);
    }
}
