using System;
using MelmeFen.ViewModels.Tags;

namespace BrideDor.ViewModels
{
    /// <summary>
    /// The desktop AnalysisViewModel's members that 002 calls (the other half is 018's): clearing the highlights before a
    /// report, and the edit to scroll to in the realtime panel.
    /// </summary>
    public partial class AnalysisViewModel
    {
#pragma warning disable CS0067 // nothing in the desktop app tracks the editor's selection onto an edit yet
        /// <summary>The edit the user's selection is on (the realtime panel scrolls it into view).</summary>
        public event EventHandler<DocTagViewModel> OnSelectionChanged;
#pragma warning restore CS0067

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
