using System;
using BrideDor.ViewModels;

namespace BrideDor.ApplicationShared
{
    public class TaskPaneVisibilityChangedEventArgs : EventArgs
    {
        public TaskPaneVisibilityChangedEventArgs(AnalysisViewModel model, bool isVisible)
        {
            Model = model;
            IsVisible = isVisible;
        }

        /// <summary>The view model of the pane that was shown or hidden.</summary>
        public AnalysisViewModel Model { get; }

        public bool IsVisible { get; }
    }
}
