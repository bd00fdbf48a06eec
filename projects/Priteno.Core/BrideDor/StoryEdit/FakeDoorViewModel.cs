using BrideDor.Resources;
using GalaSoft.MvvmLight;

namespace BrideDor.StoryEdit
{
    /// <summary>A fake door: a story-edit feature that is announced (its name and description) but not built yet.</summary>
    public abstract class FakeDoorViewModel : ViewModelBase
    {
        protected FakeDoorViewModel(string title, string description)
        {
            Title = title;
            Description = description;
        }

        public string Title { get; }

        public string Description { get; }
    }

    public class ManuscriptAnalysisFakeDoorViewModel : FakeDoorViewModel
    {
        public ManuscriptAnalysisFakeDoorViewModel()
            : base(AppStrings.ManuscriptAnalysisName, AppStrings.ManuscriptAnalysisDescription)
        {
        }
    }

    public class ReaderImpressionFakeDoorViewModel : FakeDoorViewModel
    {
        public ReaderImpressionFakeDoorViewModel()
            : base(AppStrings.ReaderImpressionName, AppStrings.ReaderImpressionDescription)
        {
        }
    }
}
