using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace BrideDor.StoryEdit
{
    /// <summary>Why the critique launcher shows instead of running the Chapter Critique at once.</summary>
    public enum CritiqueLauncherMode
    {
        NoText,
        Long,

        /// <summary>The Word add-in's name for <see cref="NoText"/>.</summary>
        NoContent = NoText,

        /// <summary>The Word add-in's name for <see cref="Long"/>.</summary>
        ContentTooLong = Long,
    }

    /// <summary>What the user chose in the critique launcher.</summary>
    public enum CritiqueLauncherResult
    {
        None,
        RunAnyway,
        RunManuscriptAnalysis,

        /// <summary>The Word add-in's name for <see cref="RunAnyway"/>.</summary>
        StandardCritique = RunAnyway,

        /// <summary>The Word add-in's name for <see cref="RunManuscriptAnalysis"/>.</summary>
        ManuscriptAnalysis = RunManuscriptAnalysis,
    }

    /// <summary>
    /// The launcher shown before a Chapter Critique when the text is empty or too long: the user runs the critique anyway,
    /// turns to Manuscript Analysis, or goes back; <see cref="Dismissed"/> tells the panel which (<see cref="Result"/>).
    /// </summary>
    public class CritiqueLauncherViewModel : ViewModelBase
    {
        public CritiqueLauncherViewModel(CritiqueLauncherMode mode)
        {
            Mode = mode;
            RunAnywayCommand = new RelayCommand(() => Dismiss(CritiqueLauncherResult.RunAnyway), () => Mode == CritiqueLauncherMode.Long);
            RunManuscriptAnalysisCommand = new RelayCommand(() => Dismiss(CritiqueLauncherResult.RunManuscriptAnalysis), () => Mode == CritiqueLauncherMode.Long);
        }

        public CritiqueLauncherMode Mode { get; }

        public CritiqueLauncherResult Result { get; private set; }

        public RelayCommand RunAnywayCommand { get; }

        public RelayCommand RunManuscriptAnalysisCommand { get; }

        public event EventHandler Dismissed;

        private void Dismiss(CritiqueLauncherResult result)
        {
            Result = result;
            Dismissed?.Invoke(this, EventArgs.Empty);
        }
    }
}
