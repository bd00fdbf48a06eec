using System.Linq;
using BrideDor.StoryEdit;
using Xunit;

namespace Priteno.Tests
{
    public class StoryEditTests
    {
        [Fact]
        public void ATextOfMoreThan4000WordsIsTooLongForACritique()
        {
            var chapter = string.Join(" ", Enumerable.Repeat("word", 4000));

            Assert.False(StoryEditHelper.IsTooLongForCritique(chapter));
            Assert.True(StoryEditHelper.IsTooLongForCritique(chapter + "\nmore"));
            Assert.False(StoryEditHelper.IsTooLongForCritique(null));
        }

        [Fact]
        public void TheLauncherForALongTextIsDismissedWithTheUsersChoice()
        {
            var vm = new CritiqueLauncherViewModel(CritiqueLauncherMode.ContentTooLong);
            CritiqueLauncherResult? dismissedWith = null;
            vm.Dismissed += (s, e) => dismissedWith = ((CritiqueLauncherViewModel)s).Result;

            Assert.False(new CritiqueLauncherViewModel(CritiqueLauncherMode.NoText).RunAnywayCommand.CanExecute(null));
            vm.RunManuscriptAnalysisCommand.Execute(null);

            Assert.Equal(CritiqueLauncherResult.RunManuscriptAnalysis, dismissedWith);
        }
    }
}
