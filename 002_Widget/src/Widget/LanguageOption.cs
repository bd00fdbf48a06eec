/*
 * Wraps one writing language as a selectable option. It raises PropertyChanged when its selection
 * flag flips, and fires Selected only when the flag changes to true, so an owner can enforce
 * single selection.
 */
using System;
using System.ComponentModel;
using System.Windows;
using BrideDor.Utils;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace ZallaFen.Widget
{
    public class LanguageOption : ObservableObject
    {
        private bool _isSelected;

        public LanguageOption(WritingLanguage language)
        {
            Language = language;
        }

        public event EventHandler Selected;

        public WritingLanguage Language { get; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The equality guard means writing the same value again raises neither Selected
                // nor PropertyChanged.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnIsSelectedChanged();
                    RaisePropertyChanged();
                }
            }
        }

        public override string ToString()
        {
            return Language.DisplayName;
        }

        private void OnIsSelectedChanged()
        {
            if (IsSelected)
            {
                Selected?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
