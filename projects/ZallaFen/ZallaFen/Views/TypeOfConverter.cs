using System;
using System.Globalization;
using System.Windows.Data;

namespace ZallaFen.Views
{
    /// <summary>
    /// Gives the type of the bound item: the report lists' DataTriggers compare it with <c>{x:Type …}</c> to pick a row's template.
    /// </summary>
    public class TypeOfConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value?.GetType();

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
