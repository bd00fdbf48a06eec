/*
 * Base view model for a carousel, where subclasses supply a name, the pages, and how to record
 * that the carousel was seen. It provides previous, next and done commands, a Close event for the
 * view, and the metrics and settings updates that the view triggers on open and close.
 * CurrentPageIndex is the only state the three commands read, and every change to it re-evaluates
 * all of them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using CalnoVex;

namespace ZallaFen.Widget
{
    public abstract class CarouselPopupViewModel : ViewModelBase
    {
        private int _currentPageIndex;

        protected abstract string Name { get; }

        protected abstract IEnumerable<CarouselPopupPage> GetPages();

        protected abstract void MarkAsShown(AppSettings settings);

        protected CarouselPopupViewModel()
        {
            // GetPages runs from the base constructor, before a subclass's constructor body, so
            // overrides cannot rely on fields that body sets.
            Pages = new ObservableCollection<CarouselPopupPage>(GetPages());

            GoToPreviousCommand = new RelayCommand(GoToPrevious, CanGoToPrevious);
            GoToNextCommand = new RelayCommand(GoToNext, CanGoToNext);
            DoneCommand = new RelayCommand(Done, CanDone);
        }

        public ObservableCollection<CarouselPopupPage> Pages { get; }
        
        public int CurrentPageIndex
        {
            get => _currentPageIndex;
            set
            {
                if (_currentPageIndex == value)
                {
                    return;
                }

                _currentPageIndex = value;
                OnCurrentPageIndexChanged();
                RaisePropertyChanged();
            }
        }

        private void OnCurrentPageIndexChanged()
        {
            GoToPreviousCommand.RaiseCanExecuteChanged();
            GoToNextCommand.RaiseCanExecuteChanged();
            DoneCommand.RaiseCanExecuteChanged();
        }

        public RelayCommand GoToPreviousCommand { get; }
        
        public RelayCommand GoToNextCommand { get; }
        
        public RelayCommand DoneCommand { get; }

        public event EventHandler Close;

        public void HandleOpened()
        {
            AppInsights.TrackEvent(ProductMetricsType.Event, $"{Name} Shown", ProductMetricsLocation.Widget);
        }

        public void HandleClosed()
        {
            // Runs on every close whatever the reason, so the subclass's shown flag is saved even
            // if the user never reached the last page.
            var settings = AppSettings.Instance;
            MarkAsShown(settings);
            settings.Save();
        }

        public void HandleClosedByUser(string status)
        {
            AppInsights.TrackEvent(
                ProductMetricsType.Event, $"{Name} Closed",
                ProductMetricsLocation.Widget,
                eventData: new() { ["status"] = status });
        }

        private void GoToPrevious()
        {
            if (CanGoToPrevious())
            {
                CurrentPageIndex -= 1;
            }
        }

        private bool CanGoToPrevious()
        {
            return CurrentPageIndex > 0;
        }

        private void GoToNext()
        {
            if (CanGoToNext())
            {
                CurrentPageIndex += 1;
            }
        }

        private bool CanGoToNext()
        {
            // With three pages, indices run from 0 to 2, so Next is enabled at 0 and 1 and Done
            // only at 2. With no pages, Count - 1 is -1, so Next and Done are both disabled.
            return CurrentPageIndex < Pages.Count - 1; 
        }

        private void Done()
        {
            HandleClosedByUser("Done");
            // The view answers Close by clearing IsOpen, which leads back into HandleClosed
            // through its closed event.
            Close?.Invoke(this, EventArgs.Empty);
        }

        private bool CanDone()
        {
            return CurrentPageIndex == Pages.Count - 1; 
        }
    }
}
