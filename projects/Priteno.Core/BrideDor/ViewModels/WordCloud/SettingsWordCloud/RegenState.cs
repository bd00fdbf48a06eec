using System;
using System.Threading;

namespace BrideDor.ViewModels.WordCloud.SettingsWordCloud
{
    /// <summary>One run of a report or word cloud: cancelling <see cref="Cts"/> raises <see cref="EvCancelled"/> once.</summary>
    public class RegenState
    {
        private CancellationTokenSource _cts;

        public CancellationTokenSource Cts
        {
            get => _cts;
            set
            {
                _cts = value;
                _cts?.Token.Register(() => EvCancelled?.Invoke(this, EventArgs.Empty));
            }
        }

        public bool IsCancelled => Cts?.IsCancellationRequested == true;

        public event EventHandler EvCancelled;
    }
}
