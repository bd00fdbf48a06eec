using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrideDor.PritenoService;
using CalnoVex;
using GalaSoft.MvvmLight;
using MelmeFen.Realtime.Scores;
using TelroRia.SDK.Model;

namespace BrideDor.ViewModels
{
    /// <summary>The document's goals, renewed as the tag cache's statistics change; Outlook reads the tone goal before an email is sent.</summary>
    public class GoalsViewModel : ObservableObject
    {
        public ToneGoalViewModel ToneGoal { get; } = new ToneGoalViewModel();
    }

    /// <summary>The tones found in the text: the main tones the API finds in its paragraphs' statistics.</summary>
    public class ToneGoalViewModel : ObservableObject
    {
        private bool _isCalculating;
        private IReadOnlyList<ToneViewModel> _tones = new ToneViewModel[0];

        public bool IsCalculating
        {
            get => _isCalculating;
            set => Set(ref _isCalculating, value);
        }

        public IReadOnlyList<ToneViewModel> Tones
        {
            get => _tones;
            set => Set(ref _tones, value);
        }

        /// <summary>Asks the API for the main tones of the paragraphs' statistics <paramref name="stats"/>, calculating until it answers.</summary>
        public async Task UpdateAsync(ApiTextStats stats)
        {
            IsCalculating = true;
            try
            {
                var paragraphs = stats.ByParagraph.Select(p => new ParagraphStats
                {
                    Stats = p.Values.Select(s => new ExternalTextStat { StatType = s.StatType, Values = s.Values, RealtimeTagsCategories = s.RealtimeTagsCategories }).ToList(),
                }).ToList();
                var response = await PritenoApiFactory.ToneApi().GetMainTonesAsync(new GetMainTonesRequest(paragraphs)).ConfigureAwait(false);
                Tones = (response?.MainTones ?? new List<ToneStat>()).Select(t => new ToneViewModel(t.StatTypeString)).ToList();
            }
            catch (Exception e)
            {
                _ = GlobalExceptionHandler.LogError(e);
            }
            finally
            {
                IsCalculating = false;
            }
        }
    }

    public class ToneViewModel
    {
        public ToneViewModel(string name)
        {
            Name = name;
        }

        /// <summary>The tone's statistic name, e.g. ToneAnger.</summary>
        public string Name { get; }
    }
}
