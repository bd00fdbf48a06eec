/*
 * Base class for spark-continue managers that read the selection through an accessibility range.
 * It decides when the spark button may show and turns the spark hot key on or off. The constructor
 * subscribes to highlight-window visibility, editor typing events and focus-mode changes, and
 * DisposeCore removes those same handlers before calling the base. The hot key is on only while
 * the highlight window's content is visible and focus mode is off. Subclasses supply the selection
 * and the final show test.
 */
using System;
using System.ComponentModel;
using System.Windows;
using BrideDor.Spark;
using MelmeFen;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Utils;
using PRITENOTextObjectModel;

namespace ZallaFen.SmartTemplate
{
    public abstract class AutomationSparkContinueManager : SparkContinueManagerBase
    {
        public AutomationSparkContinueManager(IAnalysisContext analysisContext, Window highlightWindow) : base(analysisContext, highlightWindow)
        {
            // The passed window must implement IHighlightWindow, or this cast throws
            // InvalidCastException.
            _highlightWindow = (IHighlightWindow)highlightWindow;
            _highlightWindow.ContentIsVisibleChanged += OnHighlightWindowIsVisibleChanged;

            AnalysisContext.Window.TextEditor.TextTyping += OnTextTypingOrTyped;
            AnalysisContext.Window.TextEditor.TextTyped += OnTextTypingOrTyped;

            _focusModeManager.PropertyChanged += FocusModeManager_PropertyChanged;

            // Sets the starting hot key state, because the handlers above only react to later
            // changes.
            UpdateIsHotKeyEnabled();
        }

        private bool IsHotKeyEnabled
        {
            get => _isHotKeyEnabled;
            set
            {
                // Acting only on a real change keeps Start/Stop and the handler add/remove paired,
                // so OnSparkHotKey is never attached twice.
                if (_isHotKeyEnabled != value)
                {
                    _isHotKeyEnabled = value;
                    if (_isHotKeyEnabled)
                    {
                        HotKeyManager.Current.Start();
                        HotKeyManager.Current.Spark += OnSparkHotKey;
                    }
                    else
                    {
                        HotKeyManager.Current.Spark -= OnSparkHotKey;
                        HotKeyManager.Current.Stop();
                    }
                }
            }
        }

        public void HandleSelectionChange()
        {
        }

        public void HideButton()
        {
            if (IsButtonVisible)
            {
                // The hide is handed to TaskRunner.Instance.BeginInvoke instead of being done
                // directly here.
                TaskRunner.Instance.BeginInvoke(
                    () =>
                    {
                        SetButtonVisibility(false);
                    }
                );
            }
        }

        protected override void DisposeCore()
        {
            _focusModeManager.PropertyChanged -= FocusModeManager_PropertyChanged;

            AnalysisContext.Window.TextEditor.TextTyping -= OnTextTypingOrTyped;
            AnalysisContext.Window.TextEditor.TextTyped -= OnTextTypingOrTyped;

            _highlightWindow.ContentIsVisibleChanged -= OnHighlightWindowIsVisibleChanged;
            // Setting false detaches OnSparkHotKey and stops the hot key manager if it was
            // enabled.
            IsHotKeyEnabled = false;
            base.DisposeCore();
        }

        protected override bool ShouldShowButton()
        {
            if (ShouldNotShowButton())
            {
                return false;
            }

            // No button is offered while text is being typed.
            if (AnalysisContext.Window.TextEditor.IsTypingText)
            {
                return false;
            }

            // The selection is disposed after the check. A null selection is allowed, since using
            // skips null and the overload returns false for it.
            using (var selection = GetSelection())
            {
                return ShouldShowButton(selection);
            }
        }

        protected abstract IRange GetSelection();

        private bool ShouldShowButton(IRange selection)
        {
            if (selection == null)
            {
                return false;
            }

            if (ShouldNotShowButton())
            {
                return false;
            }

            return ShouldShowButtonCore(selection);
        }

        protected abstract bool ShouldShowButtonCore(IRange selection);

        private void HandleSelectionChangeCore()
        {
            SetButtonVisibility(false);
            QueueShowButtonCheck();
        }

        protected override void UpdateButtonVisibility()
        {
        }

        private void UpdateIsHotKeyEnabled()
        {
            // For example, visible content with focus mode on gives false, which unsubscribes and
            // stops the hot key manager.
            IsHotKeyEnabled = _highlightWindow.ContentIsVisible && !_focusModeManager.IsFocusModeOn;
        }

        private void FocusModeManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateIsHotKeyEnabled();
        }

        private void OnHighlightWindowIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateIsHotKeyEnabled();
        }

        private void OnSparkHotKey(object sender, EventArgs e)
        {
            // The hot key does nothing when the analysis context disallows rephrase and sparks.
            if (AnalysisContext.AllowRephraseAndSparks)
            {
                OnHotKey();
            }
        }

        private void OnTextTypingOrTyped(object sender, EventArgs e)
        {
            HandleSelectionChange();
        }

        /// <summary>
        /// Read from FocusModeManager.Current when the instance is created; the constructor
        /// subscribes to it and DisposeCore unsubscribes.
        /// </summary>
        private readonly FocusModeManager _focusModeManager = FocusModeManager.Current;
        private readonly IHighlightWindow _highlightWindow;
        private bool _isHotKeyEnabled;
    }
}
