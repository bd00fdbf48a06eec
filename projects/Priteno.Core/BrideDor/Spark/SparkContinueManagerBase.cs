using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using CalnoVex;
using MelmeFen;
using MelmeFen.Rephrase;
using MelmeFen.SmartTemplate;
using MelmeFen.Utils;

namespace BrideDor.Spark
{
    /// <summary>
    /// Spark: when the caret rests at the end of a paragraph, a button (or Alt+Shift+K) asks the server to continue the
    /// text before the caret; the suggestions open in the rephrase popup. The editors say where the caret is and which text counts.
    /// </summary>
    public abstract class SparkContinueManagerBase : ISparkContinueManager
    {
        /// <summary>The smart template that continues a text; its context holds the text under <see cref="TextContextKey"/>.</summary>
        public const string TemplateName = "spark-continue";
        public const string TextContextKey = "text";

        private const int ShowButtonDelay = 500;
        private const int MinWordCount = 3;

        private readonly Dispatcher _dispatcher;
        private readonly Debouncer _showButtonDebouncer = new Debouncer();
        private bool _isDisposed;

        protected SparkContinueManagerBase(IAnalysisContext analysisContext, Window highlightWindow)
        {
            AnalysisContext = analysisContext ?? throw new ArgumentNullException(nameof(analysisContext));
            _dispatcher = (highlightWindow ?? throw new ArgumentNullException(nameof(highlightWindow))).Dispatcher;
        }

        /// <summary>Spark is on in the settings.</summary>
        public static bool IsFeatureEnabled => PritenoSettings.Instance.SparksOn;

        protected IAnalysisContext AnalysisContext { get; }

        protected bool IsButtonVisible { get; private set; }

        public void Dispose()
        {
            if (_isDisposed)
                return;

            _isDisposed = true;
            DisposeCore();
        }

        protected virtual void DisposeCore()
        {
            _showButtonDebouncer.Dispose();
            IsButtonVisible = false;
        }

        /// <summary>Called on the editor's text thread.</summary>
        protected abstract bool ShouldShowButton();

        /// <summary>The text before the caret that Spark continues; called on the editor's text thread.</summary>
        protected abstract string GetUserTextCore();

        protected abstract void UpdateButtonVisibility();

        protected bool ShouldNotShowButton()
        {
            return _isDisposed || !IsFeatureEnabled || AnalysisContext.Interactions.PopupIsVisible();
        }

        protected static bool ShouldShowButtonForText(string text)
        {
            return !string.IsNullOrWhiteSpace(text)
                   && text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Length >= MinWordCount;
        }

        protected void SetButtonVisibility(bool isVisible)
        {
            if (IsButtonVisible == isVisible)
                return;

            IsButtonVisible = isVisible;
            UpdateButtonVisibility();
        }

        /// <summary>Checks, once the selection has rested for a moment, whether the button shows.</summary>
        protected void QueueShowButtonCheck()
        {
            _showButtonDebouncer.Debounce(ShowButtonDelay, _ => AnalysisContext.TextTaskRunner.BeginInvoke(() =>
            {
                if (!_isDisposed)
                    SetButtonVisibility(ShouldShowButton());
            }));
        }

        /// <summary>The button or the hotkey: continues the text before the caret in the rephrase popup.</summary>
        protected void OnHotKey()
        {
            if (ShouldNotShowButton())
                return;

            AnalysisContext.TextTaskRunner.BeginInvoke(() =>
            {
                var text = GetUserTextCore();
                if (_isDisposed || string.IsNullOrWhiteSpace(text))
                    return;

                SetButtonVisibility(false);
                var options = new ExtendedRephraseOptions
                {
                    AnalysisContext = AnalysisContext,
                    SmartTemplateOptions = new SmartTemplateOptions(TemplateName,
                        new Dictionary<string, string> { [TextContextKey] = text }, "Spark", FeatureName.SparkContinue),
                };
                _dispatcher.BeginInvoke(new Action(async () =>
                {
                    using (options)
                        await AnalysisContext.Interactions.ShowRephrasePopupAsync(null, options, CancellationToken.None);
                }));
            });
        }
    }
}
