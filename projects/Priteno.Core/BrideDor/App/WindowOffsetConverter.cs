using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace BrideDor.App
{
    /// <summary>Which side of a margin a <see cref="WindowOffsetConverter"/> fills.</summary>
    public enum WindowOffset
    {
        Left,
        Top,
        Right,
        Bottom,
    }

    /// <summary>Turns a length (e.g. the title bar's height) into a margin on one side (Offset), so that a view starts below or beside it.</summary>
    public class WindowOffsetConverter : IValueConverter
    {
        public WindowOffset Offset { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var length = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return new Thickness(
                Offset == WindowOffset.Left ? length : 0,
                Offset == WindowOffset.Top ? length : 0,
                Offset == WindowOffset.Right ? length : 0,
                Offset == WindowOffset.Bottom ? length : 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
