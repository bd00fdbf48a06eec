using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BrideDor.PritenoService;
using CalnoVex;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Office;
using MelmeFen.Rephrase;
using PRITENOTextObjectModel;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace BrideDor.Rephrase
{
    /// <summary>
    /// The rephrase popup: asks the API the options name (<see cref="RephraseOptions"/>: the rephrase API on the selection's
    /// text; <see cref="ExtendedRephraseOptions"/>: the smart template API), lists the answers or the error, and puts the chosen
    /// answer into the target range (the rephrased selection) or, with no target, at the editor's caret (Spark's continuation).
    /// </summary>
    public class RephrasePopupViewModel : ViewModelBase
    {
        private readonly RephraseOptionsBase _options;
        private readonly string _text;
        private readonly IOfficeRange _target;
        private readonly ITextEditor _editor;
        private readonly ITaskRunner _textTaskRunner;
        private string _error;
        private bool _isBusy;

        /// <param name="text">The selection's text (for <see cref="RephraseOptions"/>).</param>
        /// <param name="target">Where the chosen answer goes; null for the caret of <paramref name="editor"/>.</param>
        /// <param name="textTaskRunner">The editor's text thread, on which the answer is put in.</param>
        public RephrasePopupViewModel(RephraseOptionsBase options, string text, IOfficeRange target, ITextEditor editor, ITaskRunner textTaskRunner)
        {
            _options = options ?? throw new ArgumentNullException(nameof(options));
            _text = text;
            _target = target;
            _editor = editor;
            _textTaskRunner = textTaskRunner;
            ChooseCommand = new RelayCommand<string>(Choose);
            CloseCommand = new RelayCommand(() => RequestClose?.Invoke(this, EventArgs.Empty));
        }

        public string Title => _options is ExtendedRephraseOptions extended ? extended.SmartTemplateOptions.PopupTitle : "Rephrase";

        public ObservableCollection<string> Answers { get; } = new ObservableCollection<string>();

        public string Error
        {
            get => _error;
            private set => Set(ref _error, value);
        }

        public bool IsBusy
        {
            get => _isBusy;
            private set => Set(ref _isBusy, value);
        }

        public RelayCommand<string> ChooseCommand { get; }

        public RelayCommand CloseCommand { get; }

        /// <summary>The popup is done (an answer was chosen or the user closed it).</summary>
        public event EventHandler RequestClose;

        /// <summary>Asks the API and lists its answers, or shows its error.</summary>
        public async Task LoadAsync()
        {
            IsBusy = true;
            try
            {
                if (_options is ExtendedRephraseOptions extended)
                {
                    var template = extended.SmartTemplateOptions;
                    var response = await PritenoApiFactory.SmartTemplateApi().PostAsync(new SmartTemplateRequest(template.TemplateName, template.Context));
                    Show(response.Results, response.Error);
                }
                else
                {
                    var options = (RephraseOptions)_options;
                    var response = await PritenoApiFactory.RephraseApi().PostAsync(
                        new RephraseRequest(_text, options.Model, options.CurrentSentenceIndex, Context: options.Context));
                    Show(response.Tag?.Suggestions, response.Error);
                }
            }
            catch (ApiException ex)
            {
                Error = ex.Message;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>Puts <paramref name="answer"/> into the target range, or types it at the caret; on the editor's text thread.</summary>
        public void Insert(string answer)
        {
            if (_target != null)
                _target.SetText(answer, true);
            else
                _editor.TypeText(answer, false, true);
        }

        private void Show(List<string> answers, string error)
        {
            foreach (var answer in answers ?? new List<string>())
                Answers.Add(answer);
            Error = error;
        }

        private void Choose(string answer)
        {
            AppInsights.TrackEvent(ProductMetricsType.UIActions, "Rephrase Chosen", ProductMetricsLocation.RephrasePopup,
                (_options as ExtendedRephraseOptions)?.SmartTemplateOptions.FeatureName);
            _textTaskRunner.BeginInvoke(() => Insert(answer));
            RequestClose?.Invoke(this, EventArgs.Empty);
        }
    }
}
