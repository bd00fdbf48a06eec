using System;

namespace ZallaFen.Views
{
    /// <summary>What the sidebar window shows.</summary>
    public enum SidebarMode
    {
        Realtime,
        Reports,
        StoryEdit
    }

    /// <summary>A panel that the sidebar window hosts.</summary>
    public interface ISidePanel : IDisposable
    {
        /// <summary>The user drags the panel's header: the window moves with the mouse.</summary>
        event EventHandler DragMove;

        void OnShow();

        void OnClose();
    }
}
