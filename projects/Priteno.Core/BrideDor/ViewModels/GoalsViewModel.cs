using System.Collections.Generic;
using GalaSoft.MvvmLight;

namespace BrideDor.ViewModels
{
    /// <summary>The document's goals; Outlook reads the tone goal before an email is sent.</summary>
    public class GoalsViewModel : ObservableObject
    {
        public ToneGoalViewModel ToneGoal { get; } = new ToneGoalViewModel();
    }

    /// <summary>The tones found in the text.</summary>
    public class ToneGoalViewModel : ObservableObject
    {
        private bool _isCalculating;
        private IReadOnlyList<ToneViewModel> _tones = new ToneViewModel[0];

        public bool IsCalculating
        {
            get => _isCalculating;
            set => Set(ref _isCalculating, value);
        }

        public IReadOnlyList<ToneViewModel> Tones
        {
            get => _tones;
            set => Set(ref _tones, value);
        }
    }

    public class ToneViewModel
    {
        public ToneViewModel(string name)
        {
            Name = name;
        }

        /// <summary>The tone's statistic name, e.g. ToneAnger.</summary>
        public string Name { get; }
    }
}
