using BrideDor.UserInteractions;
using MelmeFen.UserInteractions;
using Xunit;

namespace Priteno.Tests
{
    public class OfficeUserInteractionsTests
    {
        [Fact]
        public void TheSuggestionsPopupHidesWhenWordsTextAreaLosesTheFocus()
        {
            IUserInteractions interactions = new OfficeUserInteractions(new FakeWindow(), null);
            HidePopupReason? hidden = null;
            interactions.HidingPopup += (s, e) => hidden = e.Reason;

            interactions.NotifyEditorLostFocus();

            Assert.Equal(HidePopupReason.Focus, hidden);
        }
    }
}
