/*
 * Defines a concrete button on PritenoButtonBase that adds loading, checked and disabled-display
 * flags plus a loading style for its default style, which the static constructor keys to this
 * type.
 */
using System.Windows;

namespace PRITENO.UI
{
    public class SystemButton : PritenoButtonBase
    {
        /// <summary>
        /// No property here has a change callback, so setting IsLoading does not disable the button
        /// or block clicks by itself.
        /// </summary>
        public static readonly DependencyProperty IsLoadingProperty
            = DependencyProperty.Register(nameof(IsLoading), typeof(bool), typeof(SystemButton));

        public static readonly DependencyProperty LoadingStyleProperty
            = DependencyProperty.Register(nameof(LoadingStyle), typeof(Style), typeof(SystemButton));

        /// <summary>
        /// A plain bool, not ToggleButton's nullable IsChecked; clicking does not change it, so
        /// callers set it.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty
            = DependencyProperty.Register(nameof(IsChecked), typeof(bool), typeof(SystemButton));
        
        /// <summary>
        /// Defaults to true; IsLoading and IsChecked default to false and LoadingStyle to null.
        /// </summary>
        public static readonly DependencyProperty ShowDisabledStateProperty
            = DependencyProperty.Register(nameof(ShowDisabledState), typeof(bool), typeof(SystemButton), new PropertyMetadata(true));

        static SystemButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SystemButton), new FrameworkPropertyMetadata(typeof(SystemButton)));
        }

        public bool IsLoading
        {
            get { return (bool)GetValue(IsLoadingProperty); }
            set { SetValue(IsLoadingProperty, value); }
        }

        public Style LoadingStyle
        {
            get { return (Style)GetValue(LoadingStyleProperty); }
            set { SetValue(LoadingStyleProperty, value); }
        }

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public bool ShowDisabledState
        {
            get { return (bool)GetValue(ShowDisabledStateProperty); }
            set { SetValue(ShowDisabledStateProperty, value); }
        }
    }
}
