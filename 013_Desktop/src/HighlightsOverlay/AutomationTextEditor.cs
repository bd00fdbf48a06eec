/*
 * Base for an editor adapter that relays activation and bounds events to its subscribers.
 * Activated and Deactivated fire only when outside code calls OnActivated or OnDeactivated.
 * Subclasses report moves through OnBoundsChanged, which raises BoundsChanged at once and also
 * hands the debouncer a callback that later raises BoundsChangedDebounced on the automation
 * thread. Dispose runs DisposeCore at most once.
 */
using System;
using MelmeFen.Utils;

namespace MelmeFen.HighlightsOverlay
{
    public abstract class AutomationTextEditor : IDisposable
    {
        /// <summary>
        /// Shared by every OnBoundsChanged call and released only in the base DisposeCore, so an
        /// override of DisposeCore must call the base.
        /// </summary>
        private readonly Debouncer _positionChangeDebouncer = new Debouncer();

        public bool IsDisposed { get; private set; }

        public abstract ITextEditorListener Listener { get; }

        public event EventHandler Activated;

        public event EventHandler Deactivated;

        public event EventHandler<PositionChangedEventArgs> BoundsChanged;
        public event EventHandler BoundsChangedDebounced;

        protected AutomationTextEditor()
        {
        }

        public void OnActivated()
        {
            Activated?.Invoke(this, EventArgs.Empty);
        }

        public void OnDeactivated()
        {
            Deactivated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// IsDisposed is set in finally, so a DisposeCore that throws is not run again by a later
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed)
                return;

            try
            {
                DisposeCore();
            }
            finally
            {
                IsDisposed = true;
            }
        }

        protected void OnBoundsChanged(object sender, PositionChangedEventArgs e)
        {
            BoundsChanged?.Invoke(this, e);
            _positionChangeDebouncer.Debounce(100, _ =>
            {
                // Checked both when the debouncer runs the callback and again after marshalling,
                // because Dispose can run in between.
                if (IsDisposed)
                    return;
                AutomationCommon.AutomationThread.Current.BeginInvoke(() =>
                {
                    if (IsDisposed)
                        return;

                    BoundsChangedDebounced?.Invoke(this, EventArgs.Empty);
                });
            });
        }

        protected virtual void DisposeCore()
        {
            _positionChangeDebouncer.Dispose();
        }
    }
}
