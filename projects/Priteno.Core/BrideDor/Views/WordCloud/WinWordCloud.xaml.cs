using System;
using System.Globalization;
using System.Windows.Data;

namespace BrideDor.Views.WordCloud
{
    /// <summary>
    /// The word cloud of a <see cref="ViewModels.WordCloud.SettingsWordCloud.WordCloudSettingsViewModel"/> (the DataContext the
    /// caller sets): its words, the more frequent the larger, and Regenerate.
    /// </summary>
    public partial class WinWordCloud
    {
        public WinWordCloud()
        {
            InitializeComponent();
        }
    }

    /// <summary>A word's font size from its count.</summary>
    public class WordFontSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => Math.Min(48d, 12d + 6d * Math.Log(value is int count && count > 0 ? count : 1));

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
