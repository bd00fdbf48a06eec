using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using MelmeFen.Realtime.ApiClasses;

namespace BrideDor.ViewModels.WordCloud.SettingsWordCloud
{
    /// <summary>
    /// The word cloud window: <see cref="CmdRegenerate"/> reads the text through <see cref="GetDocText"/> and counts its words
    /// into <see cref="Words"/>, most frequent first.
    /// </summary>
    public class WordCloudSettingsViewModel : ViewModelBase
    {
        private const int MaxWords = 100;
        private static readonly Regex WordRegex = new Regex(@"\p{L}[\p{L}\p{Mn}'’-]*", RegexOptions.Compiled);

        private bool _isBusy;
        private IReadOnlyList<KeyValuePair<string, int>> _words = new KeyValuePair<string, int>[0];

        public WordCloudSettingsViewModel()
        {
            CmdRegenerate = new RelayCommand(async () => await RegenerateAsync(), () => !IsBusy);
        }

        public ApiLanguageEnum Language { get; set; }

        public Func<string> GetDocText { get; set; }

        public RelayCommand CmdRegenerate { get; }

        public bool IsBusy
        {
            get => _isBusy;
            private set
            {
                if (Set(ref _isBusy, value))
                    CmdRegenerate.RaiseCanExecuteChanged();
            }
        }

        public IReadOnlyList<KeyValuePair<string, int>> Words
        {
            get => _words;
            private set => Set(ref _words, value);
        }

        private async Task RegenerateAsync()
        {
            if (IsBusy || GetDocText == null)
                return;

            IsBusy = true;
            try
            {
                var text = GetDocText() ?? string.Empty;
                Words = await Task.Run(() => CountWords(text));
            }
            finally
            {
                IsBusy = false;
            }
        }

        private static IReadOnlyList<KeyValuePair<string, int>> CountWords(string text)
        {
            return WordRegex.Matches(text).Cast<Match>()
                .GroupBy(m => m.Value.ToLowerInvariant())
                .Select(g => new KeyValuePair<string, int>(g.Key, g.Count()))
                .OrderByDescending(p => p.Value).ThenBy(p => p.Key, StringComparer.Ordinal)
                .Take(MaxWords)
                .ToList();
        }
    }
}
