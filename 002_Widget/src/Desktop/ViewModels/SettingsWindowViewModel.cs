/*
 * Extends the shared settings view model with settings specific to this app: the writing language,
 * auto-start on login and the list of blocked apps. The overrides add to the base hooks, calling
 * the base first and then loading or saving their own values through AppSettings,
 * BlockedAppsManager and Utils.AutoStart. ShowMainGrid switches the window between the main
 * options and the blocked-apps view. Removing a blocked app updates both the shown list and the
 * manager at once, while language and auto-start are written only when SaveSettings runs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using GalaSoft.MvvmLight.Command;
using ZallaFen.Settings;
using BrideDor;
using BrideDor.PritenoService;
using BrideDor.ViewModels.SettingsPriteno;
using CalnoVex;

namespace ZallaFen.ViewModels
{
  #region SettingsViewModel

  public class SettingsWindowViewModel : SettingsViewModel
  {
    private readonly AppSettings _appSettings = AppSettings.Instance;
    private readonly BlockedAppsManager _blockedAppsManager = BlockedAppsManager.Instance;

    private WritingLanguage _selectedWritingLanguage;

    private ObservableCollection<BlockedAppInfo> _blockedApps;

    /// <summary>
    /// Filled once from the supported-language list and never changed. SelectedWritingLanguage is
    /// expected to be one of these entries for the selection to show.
    /// </summary>
    public ObservableCollection<WritingLanguage> Languages { get; } =
      new ObservableCollection<WritingLanguage>(WritingLanguage.SupportedWritingLanguages);

    public WritingLanguage SelectedWritingLanguage
    {
      get => _selectedWritingLanguage;
      set
      {
        if (Equals(_selectedWritingLanguage, value))
        {
          return;
        }

        _selectedWritingLanguage = value;
        RaisePropertyChanged(nameof(SelectedWritingLanguage));
      }
    }

    public ObservableCollection<BlockedAppInfo> BlockedApps
    {
      get => _blockedApps;
      private set
      {
        if (Equals(BlockedApps, value))
        {
          return;
        }

        _blockedApps = value;
        RaisePropertyChanged(nameof(BlockedApps));
      }
    }

    private bool _autoStartOnLogin;

    public bool AutoStartOnLogin
    {
      get => _autoStartOnLogin;
      set
      {
        if (_autoStartOnLogin == value)
        {
          return;
        }

        _autoStartOnLogin = value;
        RaisePropertyChanged(nameof(AutoStartOnLogin));
      }
    }

    /// <summary>
    /// AddInVersion comes from the base view model and is shown here unchanged.
    /// </summary>
    public string Version => AddInVersion;

    // ViewBlockedAppsCommand
    private RelayCommand _viewBlockedAppsCommand;

    /// <summary>
    /// Each command property raises a change when it is assigned in InitCommands, so a view already
    /// bound to the old or null value picks up the new command.
    /// </summary>
    public RelayCommand ViewBlockedAppsCommand
    {
      get => _viewBlockedAppsCommand;
      private set
      {
        if (Equals(_viewBlockedAppsCommand, value))
        {
          return;
        }

        _viewBlockedAppsCommand = value;
        RaisePropertyChanged(nameof(ViewBlockedAppsCommand));
      }
    }

    // GoHomeCommand
    private RelayCommand _goHomeCommand;

    public RelayCommand GoHomeCommand
    {
      get => _goHomeCommand;
      private set
      {
        if (Equals(_goHomeCommand, value))
        {
          return;
        }

        _goHomeCommand = value;
        RaisePropertyChanged(nameof(GoHomeCommand));
      }
    }

    // BlockedAppsHelpCommand
    private RelayCommand _blockedAppsHelpCommand;

    public RelayCommand BlockedAppsHelpCommand
    {
      get => _blockedAppsHelpCommand;
      private set
      {
        if (Equals(_blockedAppsHelpCommand, value))
        {
          return;
        }

        _blockedAppsHelpCommand = value;
        RaisePropertyChanged(nameof(BlockedAppsHelpCommand));
      }
    }

    // RemoveBlockAppCommand
    private RelayCommand<BlockedAppInfo> _removeBlockAppCommand;

    public RelayCommand<BlockedAppInfo> RemoveBlockAppCommand
    {
      get => _removeBlockAppCommand;
      private set
      {
        if (Equals(RemoveBlockAppCommand, value))
        {
          return;
        }

        _removeBlockAppCommand = value;
        RaisePropertyChanged(nameof(RemoveBlockAppCommand));
      }
    }

    private bool _showMainGrid = true;

    public bool ShowMainGrid
    {
      get => _showMainGrid;
      private set
      {
        if (_showMainGrid == value)
        {
          return;
        }

        _showMainGrid = value;
        RaisePropertyChanged(nameof(ShowMainGrid));
      }
    }

    public SettingsWindowViewModel() : base(new PritenoService())
    {
    }

    /// <summary>
    /// Saves the shared settings first, then the writing language and the auto-start state.
    /// </summary>
    protected override void SaveSettings()
    {
      base.SavePritenoSettings();
      SaveAppSettings();
    }

    protected override void LoadCurrentSettings()
    {
      // The base loads its own values first. The blocked-app list is then copied into a new
      // collection, so edits to it change only what is shown until the manager is updated.
      base.LoadCurrentSettings();
      BlockedApps = new ObservableCollection<BlockedAppInfo>(_blockedAppsManager.GetAllBlockedApps());

      SelectedWritingLanguage = _appSettings.WritingLanguage;
      AutoStartOnLogin = Utils.AutoStart.IsEnabled;
    }

    protected override void InitCommands()
    {
      base.InitCommands();
      ViewBlockedAppsCommand = new RelayCommand(ViewBlockedApps);
      GoHomeCommand = new RelayCommand(GoHome);
      BlockedAppsHelpCommand = new RelayCommand(ViewBlockedAppsHelp);
      RemoveBlockAppCommand = new RelayCommand<BlockedAppInfo>(RemoveBlockedApp);
    }

    private void ViewBlockedApps()
    {
      // False shows the blocked-apps view and GoHome sets it back to true. No other state changes
      // between the two views.
      ShowMainGrid = false;
    }

    private void GoHome()
    {
      ShowMainGrid = true;
    }

    private void ViewBlockedAppsHelp()
    {
      Process.Start(PritenoSettings.Instance.GetPublicWebsiteUrl("control-telroria-everywhere"));
    }

    private void RemoveBlockedApp(BlockedAppInfo app)
    {
      // The app is removed from the shown list before the manager unblocks it. The manager reports
      // through sessionOnly whether the block lasted only for this session, and that choice picks
      // the tracked event name.
      BlockedApps.Remove(app);
      _blockedAppsManager.UnblockApp(app, out var sessionOnly);
      AppInsights.TrackEvent(
        ProductMetricsType.Command,
        sessionOnly ? "Unblock Temporarily Blocked App" : "Unblock App",
        ProductMetricsLocation.SettingsWindowOptionsView);
    }

    private void SaveAppSettings()
    {
      // Language and auto-start edits take effect only here. Closing without saving leaves
      // AppSettings and the auto-start state as they were.
      _appSettings.WritingLanguage = SelectedWritingLanguage;
      _appSettings.Save();
      ApplyAutoStart();
    }

    private void ApplyAutoStart()
    {
      // The value is written only when it differs from the current state. Saving with auto-start
      // unchanged therefore neither touches the setting nor sends an event.
      if (Utils.AutoStart.IsEnabled != AutoStartOnLogin)
      {
        Utils.AutoStart.IsEnabled = AutoStartOnLogin;
        AppInsights.TrackEvent(AutoStartOnLogin ? "Enable Auto-start" : "Disable Auto-start", null);
      }
    }
  }

  #endregion
}
