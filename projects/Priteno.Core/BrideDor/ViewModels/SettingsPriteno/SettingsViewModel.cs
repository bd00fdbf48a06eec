using System;
using EvleLio;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using SyvaVo;

namespace BrideDor.ViewModels.SettingsPriteno
{
    /// <summary>
    /// The product settings of the settings window (kept in <see cref="PritenoSettings"/>); the apps derive from it to add their own.
    /// </summary>
    public class SettingsViewModel : ViewModelBase
    {
        private readonly PritenoSettings _settings = PritenoSettings.Instance;
        private readonly PritenoService.PritenoService _pritenoService;

        private WritingStyleShared _writingStyle;
        private bool _rephraseOn;
        private bool _sparksOn;

        public SettingsViewModel(PritenoService.PritenoService pritenoService)
        {
            _pritenoService = pritenoService ?? throw new ArgumentNullException(nameof(pritenoService));
            InitCommands();
            LoadCurrentSettings();
        }

        public string AddInVersion => CommonUtils.GetCurrentAssemblyVersion();

        public WritingStyleShared WritingStyle
        {
            get => _writingStyle;
            set => Set(ref _writingStyle, value);
        }

        public bool RephraseOn
        {
            get => _rephraseOn;
            set => Set(ref _rephraseOn, value);
        }

        public bool SparksOn
        {
            get => _sparksOn;
            set => Set(ref _sparksOn, value);
        }

        public RelayCommand SaveCommand { get; private set; }

        protected virtual void InitCommands()
        {
            SaveCommand = new RelayCommand(Save);
        }

        protected virtual void LoadCurrentSettings()
        {
            WritingStyle = _settings.WritingStyle;
            RephraseOn = _settings.RephraseOn;
            SparksOn = _settings.SparksOn;
        }

        protected virtual void SaveSettings()
        {
            SavePritenoSettings();
        }

        protected void SavePritenoSettings()
        {
            _settings.WritingStyle = WritingStyle;
            _settings.RephraseOn = RephraseOn;
            _settings.SparksOn = SparksOn;
            _settings.Save();
        }

        private void Save()
        {
            try
            {
                SaveSettings();
            }
            catch (Exception ex)
            {
                _pritenoService.OnError?.Invoke(ex.Message);
            }
        }
    }
}
