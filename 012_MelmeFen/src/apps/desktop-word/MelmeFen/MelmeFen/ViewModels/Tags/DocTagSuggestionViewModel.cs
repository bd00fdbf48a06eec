using System;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace MelmeFen.ViewModels.Tags
{
    /// <summary>
    /// A tag suggestion provides a view model for a single suggestion with a 
    /// button displayed (i.e. can be clicked to accept the suggestion)
    /// </summary>
    /// <seealso cref="GalaSoft.MvvmLight.ViewModelBase" />
    public class DocTagSuggestionViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocTagSuggestionViewModel"/> class.
        /// </summary>
        public DocTagSuggestionViewModel(string suggestion, bool isFirst, Action<bool, bool> onHoverChanged, AcceptSuggestion accept, int suggestionIndex)
        {
            _onHoverChanged = onHoverChanged;
            _accept = accept;

            Suggestion = suggestion;
            SuggestionTrimmed = suggestion;
            SuggestionIndex = suggestionIndex;
            if (!string.IsNullOrEmpty(SuggestionTrimmed))
            {
                SuggestionTrimmed = SuggestionTrimmed.Trim(SuggestionTrimChars);
            }

            IsFirst = isFirst;
        }
       
        /// <summary>
        /// Gets the suggestion.
        /// </summary>
        public string Suggestion { get; }

        /// <summary>
        /// Gets the suggestion trimmed.
        /// </summary>
        public string SuggestionTrimmed { get; }

        /// <summary>
        /// Whether this suggestion is first or not.
        /// </summary>
        public bool IsFirst { get; }

        /// <summary>
        /// Gets the index for the parent that this is suggestion for.
        /// </summary>
        public int SuggestionIndex { get; }

        /// <summary>
        /// Sets or retrieves whether this suggestion is hovered or not.  This causes a RaiseOnHoverChanged event
        /// that will lead to similar status being set within other suggestions.
        /// </summary>
        public bool IsHovered
        {
            get => _isHovered;
            set
            {
                if (_isHovered == value)
                {
                    return;
                }

                _isHovered = value;
                _onHoverChanged.Invoke(value, IsFirst);
                this.RaisePropertyChanged(nameof(IsHovered));
                this.RaisePropertyChanged(nameof(IsParentOrThisHovered));
                this.RaisePropertyChanged(nameof(IsNextHovered));
            }
        }

        /// <summary>
        /// Sets or retrieves whether the next part of this suggestion is hovered or not.
        /// </summary>
        public bool IsNextHovered
        {
            get => _isNextHovered && IsHovered;
            set
            {
                if (_isNextHovered == value)
                {
                    return;
                }

                _isNextHovered = value;
                this.RaisePropertyChanged(nameof(IsNextHovered));
            }
        }

        /// <summary>
        /// Sets or retrieves whether parent is hovered or not.  This setter is called when another UI element with the same parent is hovered over.
        /// </summary>
        public bool IsParentHovered
        {
            get => _isParentHovered;
            set
            {
                if (_isParentHovered == value)
                {
                    return;
                }

                _isParentHovered = value;
                this.RaisePropertyChanged(nameof(IsParentHovered));
                this.RaisePropertyChanged(nameof(IsParentOrThisHovered));
            }
        }
        
        /// <summary>
        /// Gets whether either this or the parent is hovered.
        /// </summary>
        public bool IsParentOrThisHovered => _isParentHovered || _isHovered;

        /// <summary>
        /// Gets command to accept or correct the suggestion.
        /// </summary>
        public ICommand AcceptCommand
        {
            get
            {
                if (_acceptCommand == null)
                {
                    _acceptCommand = new RelayCommand(() => { Accept(); });
                }

                return _acceptCommand;
            }
        }
        
        public ICommand AcceptAndMoveNextCommand
        {
            get
            {
                return _acceptAndMoveNextCommand ?? (_acceptAndMoveNextCommand = new RelayCommand(AcceptAndMoveNext));
            }
        }
        
        /// <summary>
        /// Performs the accept and move next command.
        /// </summary>
        public void AcceptAndMoveNext()
        {
            _accept.Invoke(this, true, true, true);
        }

        public void Accept(bool selectRange = true, bool sendUserAction = true)
        {
            _accept.Invoke(this, false, selectRange, sendUserAction );
        }

        private readonly Action<bool, bool> _onHoverChanged;
        private readonly AcceptSuggestion _accept;

        private static readonly char[] SuggestionTrimChars = new char[] { '\n', '\r', '\u000C' };

        private bool _isHovered;
        private bool _isParentHovered;
        private bool _isNextHovered;
        private ICommand _acceptCommand;
        private ICommand _acceptAndMoveNextCommand;
    }
}
