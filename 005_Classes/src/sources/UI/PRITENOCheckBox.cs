/*
 * Defines a check box that adds brushes for its checked background, checked border and check mark,
 * plus a size choice, as dependency properties for its default style. The static constructor keys
 * that style to this type, and no property has a change callback, so the class stores these values
 * without acting on them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRITENO.UI
{
    /// <summary>
    /// CheckBox's own IsChecked and toggling behaviour stay unchanged; only properties are added.
    /// </summary>
    public class PritenoCheckBox : CheckBox
    {
        /// <summary>
        /// The three brushes are registered without metadata and default to null.
        /// </summary>
        public static readonly DependencyProperty CheckedBackgroundProperty = DependencyProperty.Register(
            nameof(CheckedBackground), typeof(Brush), typeof(PritenoCheckBox), null);

        public static readonly DependencyProperty CheckedBorderBrushProperty = DependencyProperty.Register(
            nameof(CheckedBorderBrush), typeof(Brush), typeof(PritenoCheckBox), null);

        public static readonly DependencyProperty CheckMarkBrushProperty = DependencyProperty.Register(
            nameof(CheckMarkBrush), typeof(Brush), typeof(PritenoCheckBox), null);

        /// <summary>
        /// Defaults to CheckBoxSize.Default.
        /// </summary>
        public static readonly DependencyProperty SizeProperty = DependencyProperty.Register(
            nameof(Size), typeof(CheckBoxSize), typeof(PritenoCheckBox), new PropertyMetadata(CheckBoxSize.Default));

        static PritenoCheckBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PritenoCheckBox), new FrameworkPropertyMetadata(typeof(PritenoCheckBox)));
        }

        public Brush CheckedBackground
        {
            get { return (Brush)GetValue(CheckedBackgroundProperty); }
            set { SetValue(CheckedBackgroundProperty, value); }
        }

        public Brush CheckedBorderBrush
        {
            get { return (Brush)GetValue(CheckedBorderBrushProperty); }
            set { SetValue(CheckedBorderBrushProperty, value); }
        }

        public Brush CheckMarkBrush
        {
            get { return (Brush)GetValue(CheckMarkBrushProperty); }
            set { SetValue(CheckMarkBrushProperty, value); }
        }
        
        public CheckBoxSize Size
        {
            get { return (CheckBoxSize)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }
    }
}
