/*
 * A style guide tag view model that offers accept-all commands and labels, with counts taken from
 * its group and from that group's parent collection. Each command is created on first use and
 * cached. Running a command captures the action source and queues the work on TextTaskRunner,
 * where the group or the parent does the accepting. The groups call the Notify methods when counts
 * change, so the labels refresh.
 */
using System.Windows.Input;

using GalaSoft.MvvmLight.Command;

using MelmeFen.Office;
using MelmeFen.Realtime;

namespace MelmeFen.ViewModels.Tags
{
    public class StyleGuideTagViewModel : DocTagViewModel
    {
        private ICommand _acceptAllInstancesStyleGuideCommand;
        private ICommand _acceptAllInstancesStyleGuideNextCommand;
        private ICommand _acceptAllStyleGuideCommand;
        private ICommand _acceptAllStyleGuideNextCommand;

        internal StyleGuideTagViewModel(
            IExtendedDocTag tag,
            IOfficeRange pritenoRange,
            bool canScrollIntoView,
            System.Action<DocTagViewModel> onClickedHandler,
            IDocumentRange block,
            IAnalysisContext analysisContext)
            : base(tag, pritenoRange, canScrollIntoView, onClickedHandler, block, analysisContext)
        {
        }

        /// <summary>
        /// The group sets this when the tag is added and clears it on removal; while it is null,
        /// the labels show 0 and the commands do nothing.
        /// </summary>
        internal StyleGuideTagGroup Group { get; set; }

        public override ICommand AcceptAllInstancesStyleGuideCommand
        {
            // The first get creates the command and later gets return the same instance; the flag
            // chooses whether to move to the next suggestion after accepting.
            get => _acceptAllInstancesStyleGuideCommand ??
                   (_acceptAllInstancesStyleGuideCommand = new RelayCommand(() => AcceptAllInstancesStyleGuide(false)));
        }

        public override ICommand AcceptAllInstancesStyleGuideNextCommand
        {
            get => _acceptAllInstancesStyleGuideNextCommand ??
                   (_acceptAllInstancesStyleGuideNextCommand =
                       new RelayCommand(() => AcceptAllInstancesStyleGuide(true)));
        }

        public override ICommand AcceptAllStyleGuideCommand
        {
            get => _acceptAllStyleGuideCommand ?? (_acceptAllStyleGuideCommand =
                       new RelayCommand(() => AcceptAllStyleGuide(false)));
        }

        public override ICommand AcceptAllStyleGuideNextCommand
        {
            get => _acceptAllStyleGuideNextCommand ?? (_acceptAllStyleGuideNextCommand =
                       new RelayCommand(() => AcceptAllStyleGuide(true)));
        }

        public override string AcceptAllInstancesStyleGuideLabel
        {
            get
            {
                // Counts only the group's valid tags: a group with three valid tags shows "(3)",
                // and a tag with no group shows "(0)".
                return $"Accept all instances of style guide item ({Group?.ValidTags.Count ?? 0})";
            }
        }

        public override string AcceptAllStyleGuideLabel
        {
            get
            {
                // The parent's total sums valid tags across all groups and stays cached until any
                // group's valid tags change.
                return $"Accept all style guide items ({Group?.Parent?.TotalValidTagsCount ?? 0})";
            }
        }

        internal void NotifyGroupTagCountChanged()
        {
            RaisePropertyChanged(nameof(AcceptAllInstancesStyleGuideLabel));
        }

        internal void NotifyTotalTagCountChanged()
        {
            RaisePropertyChanged(nameof(AcceptAllStyleGuideLabel));
        }

        // All the actual functionality is implemented in those groups.
        private void AcceptAllInstancesStyleGuide(bool moveNext)
        {
            // The action source is read when the command runs, before queuing, so the queued work
            // uses that value.
            var actionSource = this.GetActionSource();
            TextTaskRunner.BeginInvoke(() => {
                                           // Group is read only when the queued work runs, so a
                                           // tag removed from its group in the meantime accepts
                                           // nothing.
                                           Group?.AcceptAll(this, moveNext, actionSource);
                                       });
        }
        private void AcceptAllStyleGuide(bool moveNext)
        {
            var actionSource = this.GetActionSource();
            TextTaskRunner.BeginInvoke(() => {
                                           Group?.Parent?.AcceptAll(this, moveNext, actionSource);
                                       });
        }
    }
}
