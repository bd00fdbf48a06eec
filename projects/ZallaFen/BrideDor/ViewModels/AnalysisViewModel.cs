using System;
using System.Linq;
using MelmeFen.ViewModels.Tags;

namespace BrideDor.ViewModels
{
    /// <summary>
    /// The desktop AnalysisViewModel's members that the app calls: clearing the highlights before a
    /// report, and the edit to scroll to in the realtime panel.
    /// </summary>
    public partial class AnalysisViewModel
    {
        /// <summary>The edit the user's selection is on (the realtime panel scrolls it into view).</summary>
        public event EventHandler<DocTagViewModel> OnSelectionChanged;

        /// <summary>
        /// The editor's selection moved (on its text thread): raises <see cref="OnSelectionChanged"/> with the edit whose range holds
        /// the selection, if one does.
        /// </summary>
        public void RaiseSelectionChanged()
        {
            var handler = OnSelectionChanged;
            var tag = handler == null ? null : TagCache.GetCurrentRanges().FirstOrDefault(t => t.Range?.HasSelection() == true);
            if (tag != null)
                handler(this, tag);
        }

        /// <summary>Takes the marks off the ranges of the current tags.</summary>
        public void UnMarkCurrentTags()
        {
            foreach (var tag in TagCache.GetCurrentTagsUnordered())
                tag.Range?.UnMark();
        }

        /// <summary>Clears the highlights.</summary>
        public void ClearAll() => TagCache.Clear();
    }
}
