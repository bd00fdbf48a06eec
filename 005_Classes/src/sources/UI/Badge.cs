/*
 * Defines a content control showing a badge, exposing its type, size, corner radius, interactivity
 * and an optional icon as dependency properties for its default style. Setting Icon runs a change
 * callback that keeps the read-only HasIcon in step, so triggers can test HasIcon instead of
 * comparing Icon with null.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRITENO.UI
{
    public class Badge : ContentControl
    {
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            nameof(CornerRadius), typeof(CornerRadius), typeof(Badge));
        
        /// <summary>
        /// Defaults to BadgeType.Custom; Size below defaults to BadgeSize.Medium.
        /// </summary>
        public static readonly DependencyProperty TypeProperty = DependencyProperty.Register(
            nameof(Type), typeof(BadgeType), typeof(Badge), new PropertyMetadata(BadgeType.Custom));

        public static readonly DependencyProperty SizeProperty = DependencyProperty.Register(
            nameof(Size), typeof(BadgeSize), typeof(Badge), new PropertyMetadata(BadgeSize.Medium));

        /// <summary>
        /// No metadata is given, so this defaults to false.
        /// </summary>
        public static readonly DependencyProperty IsInteractiveProperty = DependencyProperty.Register(
            nameof(IsInteractive), typeof(bool), typeof(Badge));

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            nameof(Icon), typeof(object), typeof(Badge), new PropertyMetadata(OnIconChanged));

        /// <summary>
        /// The key stays private so only this class can set HasIcon; outside code reads it through
        /// the public property taken from the key.
        /// </summary>
        private static readonly DependencyPropertyKey HasIconPropertyKey = DependencyProperty.RegisterReadOnly(
            nameof(HasIcon), typeof(bool), typeof(Badge), null);
        
        public static readonly DependencyProperty HasIconProperty = HasIconPropertyKey.DependencyProperty;

        static Badge()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Badge), new FrameworkPropertyMetadata(typeof(Badge)));
        }
        
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public BadgeType Type
        {
            get { return (BadgeType)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        public BadgeSize Size
        {
            get { return (BadgeSize)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }

        public bool IsInteractive
        {
            get { return (bool)GetValue(IsInteractiveProperty); }
            set { SetValue(IsInteractiveProperty, value); }
        }

        public object Icon
        {
            get { return GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// The property system calls this static callback; it forwards to the instance so HasIcon
        /// can be set through its private setter.
        /// </summary>
        private static void OnIconChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Badge)d).OnIconChanged(e);
        }

        private void OnIconChanged(DependencyPropertyChangedEventArgs e)
        {
            // Any non-null value counts, even an empty string; setting Icon back to null sets
            // HasIcon to false.
            HasIcon = e.NewValue != null;
        }

        public bool HasIcon
        {
            get { return (bool)GetValue(HasIconProperty); }
            private set { SetValue(HasIconPropertyKey, value); }
        }
    }
}
