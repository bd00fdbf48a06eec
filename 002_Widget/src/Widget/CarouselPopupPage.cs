/*
 * Holds one carousel page: a title and body as WPF inlines plus a media address. Each is set only
 * during initialization and announces the change through MvvmLight property notification.
 */
using System;
using System.Windows.Documents;
using GalaSoft.MvvmLight;

namespace ZallaFen.Widget
{
    public class CarouselPopupPage : ObservableObject
    {
        private readonly Inline[] _title;
        private readonly Inline[] _content;
        private readonly Uri _mediaSource;

        public Inline[] Title
        {
            get => _title;
            init
            {
                // Equals on arrays compares references, so a different array holding the same
                // inlines still counts as a change.
                if (Equals(Title, value))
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
                if (Equals(Content, value))
                {
                    return;
                }

                _content = value;
                RaisePropertyChanged();
            }
        }

        public Uri MediaSource
        {
            get => _mediaSource;
            init
            {
                // Uri's equality operator compares addresses by value, so an equal but separate
                // Uri is ignored.
                if (_mediaSource == value)
                {
                    return;
                }

                _mediaSource = value;
                RaisePropertyChanged();
            }
        }
    }
}
