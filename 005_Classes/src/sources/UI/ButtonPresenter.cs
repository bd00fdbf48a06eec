/*
 * Defines a content control that holds the brushes, corner radius, icon, text offset and pressed
 * flag a button-like template needs for its visual states. It has no behaviour of its own: no
 * property has a change callback and nothing in the class sets IsPressed, so every value must be
 * pushed in from outside, for example by bindings. The static constructor makes it look up a
 * default style keyed by its own type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRITENO.UI
{
    public class ButtonPresenter : ContentControl
    {
        /// <summary>
        /// Mouse-over, pressed and disabled states each get a background and a foreground brush,
        /// and the disabled state also a border brush; all seven default to null.
        /// </summary>
        public static readonly DependencyProperty MouseOverBackgroundProperty = DependencyProperty.Register(
            nameof(MouseOverBackground), typeof(Brush), typeof(ButtonPresenter), null);

        public static readonly DependencyProperty MouseOverForegroundProperty = DependencyProperty.Register(
            nameof(MouseOverForeground), typeof(Brush), typeof(ButtonPresenter), null);

        public static readonly DependencyProperty PressedBackgroundProperty = DependencyProperty.Register(
            nameof(PressedBackground), typeof(Brush), typeof(ButtonPresenter), null);

        public static readonly DependencyProperty PressedForegroundProperty = DependencyProperty.Register(
            nameof(PressedForeground), typeof(Brush), typeof(ButtonPresenter), null);

        public static readonly DependencyProperty DisabledBackgroundProperty = DependencyProperty.Register(
            nameof(DisabledBackground), typeof(Brush), typeof(ButtonPresenter), null);

        public static readonly DependencyProperty DisabledForegroundProperty = DependencyProperty.Register(
            nameof(DisabledForeground), typeof(Brush), typeof(ButtonPresenter), null);

        public static readonly DependencyProperty DisabledBorderBrushProperty = DependencyProperty.Register(
            nameof(DisabledBorderBrush), typeof(Brush), typeof(ButtonPresenter), null);

        /// <summary>
        /// Registered without metadata, so it defaults to a zero radius on every corner.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            nameof(CornerRadius), typeof(CornerRadius), typeof(ButtonPresenter), null);

        /// <summary>
        /// Typed as object, so a string, an element or any other content can be given.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            nameof(Icon), typeof(object), typeof(ButtonPresenter), null);

        /// <summary>
        /// Defaults to 0.0; ContentPresenterEx registers its own TextOffset of the same type, which
        /// is a separate property, not shared with this one.
        /// </summary>
        public static readonly DependencyProperty TextOffsetProperty = DependencyProperty.Register(
            nameof(TextOffset), typeof(double), typeof(ButtonPresenter), null);

        /// <summary>
        /// Unlike ButtonBase.IsPressed, this is a plain read-write property defaulting to false and
        /// is not tied to mouse input.
        /// </summary>
        public static readonly DependencyProperty IsPressedProperty = DependencyProperty.Register(
            nameof(IsPressed), typeof(bool), typeof(ButtonPresenter), null);

        static ButtonPresenter()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ButtonPresenter), new FrameworkPropertyMetadata(typeof(ButtonPresenter)));
        }

        /// <summary>
        /// The CLR wrappers here only forward to GetValue and SetValue; bindings and styles set the
        /// dependency properties directly and bypass them.
        /// </summary>
        public Brush MouseOverBackground
        {
            get { return (Brush)GetValue(MouseOverBackgroundProperty); }
            set { SetValue(MouseOverBackgroundProperty, value); }
        }

        public Brush MouseOverForeground
        {
            get { return (Brush)GetValue(MouseOverForegroundProperty); }
            set { SetValue(MouseOverForegroundProperty, value); }
        }

        public Brush PressedBackground
        {
            get { return (Brush)GetValue(PressedBackgroundProperty); }
            set { SetValue(PressedBackgroundProperty, value); }
        }

        public Brush PressedForeground
        {
            get { return (Brush)GetValue(PressedForegroundProperty); }
            set { SetValue(PressedForegroundProperty, value); }
        }

        public Brush DisabledBackground
        {
            get { return (Brush)GetValue(DisabledBackgroundProperty); }
            set { SetValue(DisabledBackgroundProperty, value); }
        }

        public Brush DisabledForeground
        {
            get { return (Brush)GetValue(DisabledForegroundProperty); }
            set { SetValue(DisabledForegroundProperty, value); }
        }

        public Brush DisabledBorderBrush
        {
            get { return (Brush)GetValue(DisabledBorderBrushProperty); }
            set { SetValue(DisabledBorderBrushProperty, value); }
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public object Icon
        {
            get { return GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public double TextOffset
        {
            get { return (double)GetValue(TextOffsetProperty); }
            set { SetValue(TextOffsetProperty, value); }
        }

        /// <summary>
        /// Setting it only changes the stored value; a pressed look appears only if the style
        /// reacts to it.
        /// </summary>
        public bool IsPressed
        {
            get { return (bool)GetValue(IsPressedProperty); }
            set { SetValue(IsPressedProperty, value); }
        }
    }
}
