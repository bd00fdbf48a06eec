/*
 * Base for single-page feature tips. Subclasses fill in the title, rich content, hero image and
 * its height, and the button text from their constructors through init accessors. They override
 * PrimaryButtonCommand_Execute to act when the button is pressed. Each accessor skips an unchanged
 * value and otherwise raises property change notification.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows.Documents;

namespace ZallaFen.Widget
{
    public abstract class FeatureTipViewModel : ViewModelBase
    {
        private readonly string _title;
        private readonly Inline[] _content;
        private readonly Uri _heroImage;
        private readonly string _actionButtonContent;
        /// <summary>
        /// Default hero image height, used unless a subclass sets HeroImageHeight, as the
        /// manuscript analysis tip does with 204.
        /// </summary>
        private readonly double _heroImageHeight = 206;

        protected FeatureTipViewModel()
        {
            // Created with no CanExecute delegate, so the button is always enabled and does
            // nothing unless a subclass overrides the handler.
            ActionButtonCommand = new RelayCommand(PrimaryButtonCommand_Execute);
        }

        public string Title
        {
            get => _title;
            init
            {
                // Ordinal comparison means strings that differ only in case count as changes.
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }

                _title = value;
                RaisePropertyChanged();
            }
        }

        public Inline[] Content
        {
            get => _content;
            init
            {
                // Reference comparison means a new array with identical inlines is treated as a
                // change.
                if (Equals(_content, value))
                {
                    return;
                }

                _content = value;
                RaisePropertyChanged();
            }
        }

        public Uri HeroImage
        {
            get => _heroImage;
            init
            {
                if (_heroImage == value)
                {
                    return;
                }

                _heroImage = value;
                RaisePropertyChanged();
            }
        }

        public double HeroImageHeight
        {
            get => _heroImageHeight;
            init
            {
                if (_heroImageHeight == value)
                {
                    return;
                }

                _heroImageHeight = value;
                RaisePropertyChanged();
            }
        }

        public string ActionButtonContent
        {
            get => _actionButtonContent;
            init
            {
                if (string.Equals(_actionButtonContent, value, StringComparison.Ordinal))
                {
                    return;
                }

                _actionButtonContent = value;
                RaisePropertyChanged();
            }
        }

        public RelayCommand ActionButtonCommand { get; }

        protected virtual void PrimaryButtonCommand_Execute()
        {
        }
    }
}
