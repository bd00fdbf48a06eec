/*
 * Holds the singleton rules that decide which processes, packaged apps and windows the integration
 * reacts to. FocusTracker calls IsIgnored(ProcessInfo), ShouldIgnoreFocusChange and
 * ShouldReleaseFocusedElement, and IsIgnored(HWND) classifies a window by class and style. Every
 * name set compares ordinally while ignoring case.
 */
using AutomationCommon;
using System;
using System.Collections.Generic;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;

namespace ZallaFen
{
    internal class IntegrationOptions
    {
        /// <summary>
        /// Matched exactly against ProcessInfo.Name while ignoring case. Entries that differ only
        /// in case collapse to one, because the initializer's Add returns false instead of
        /// throwing.
        /// </summary>
        private readonly HashSet<string> _ignoredProcessNames = new(StringComparer.OrdinalIgnoreCase)
        {
            "explorer", "dwm", "StartMenuExperienceHost", "ShellExperienceHost", "SearchApp", "Taskmgr", "LockApp",
            "OneDrive", "SystemSettings", "PickerHost", "SearchHost", "sidebar", "Time", "CalculatorApp",
            "SnippingTool", "mspaint", "Microsoft.Media.Player", "PhotosApp", "WinStore.App", "SecHealthUI",
            "MicrosoftSecurityApp", "osk", "XboxPcApp", "Solitaire", "Video.UI", "WhatsNew.Store", "FamilyHub",
            "WindowsCamera", "PilotshubApp", "Maps", "PhoneExperienceHost", "QuickAssist", "VoiceRecorder",
            "Microsoft.Msn.Weather", "WindowsBackupClient", "LiveCaptions", "DevHome",
            "chrome", "msedge", "firefox", "vivaldi", "brave", "opera", "browser",
            "WINWORD", "OUTLOOK", "EXCEL", "MSACCESS",
            "1password", "nordpass", "bitwarden", "keeperpasswordmanager", "keepass",
            "rhino", "ssms", "WindowsTerminal", "code",
            "steam", "steamwebhelper", "epicgameslauncher", "uplay", "origin", "battle.net", "teamspeak", "ts3client_win64",
            "vlc", "mpc-hc64", "mpc-hc", "potplayer", "foobar2000", "spotify", "itunes", "musicbee", "mediamonkey",
            "AppleMusic", "AppleTV", "Deezer",
            "photoshop", "illustrator", "indesign", "premiere", "afterfx", "lightroom", "autocad", "maya", "3dsmax",
            "vmware", "virtualbox", "rdp", "mstsc", "teamviewer", "anydesk", "chrome remote desktop",
            "winrar", "winzip", "7z", "7zip", "7zFM", "peazip", "bandizip",
            "explorer++", "freecommander", "totalcmd", "ccleaner", "revo", "revo-uninstaller",
            "iobituninstaller", "iobit", "glary", "glaryutilities",
            "gimp", "krita", "inkscape", "blender", "sketchup", "coreldraw", "corel", "paintdotnet",
            "Canva", "Figma",
            "avast", "avg", "avira", "bitdefender", "eset", "kaspersky", "malwarebytes", "norton", "mcafee", "trendmicro",

            // PRITENO
            "TelroRia",
            "TelroRia.Desktop",
            "TelroRiaSetup",
            "TelroRiaSetupBeta",

            // Requested by customers
            "DAZStudio",
            "Kindle",
            "Spotify",
            "LeagueClientUx",
            "AlertViewer",
            "Amazon Music",
            "DriverUpdUI",
            "Zoom",
            "notepad++",
            "conhost",
            "WeChat",
            "miro",
            "Skype",
            "IDMan",
            "ScreenToGif",
        };
        /// <summary>
        /// Consulted only by ShouldReleaseFocusedElement, to decide when FocusTracker releases UIA
        /// COM wrappers.
        /// </summary>
        private readonly HashSet<string> _officeProcessNames = new(StringComparer.OrdinalIgnoreCase)
        {
            "WINWORD", "OUTLOOK", "EXCEL", "MSACCESS",
        };
        /// <summary>
        /// Checked only when the process has an AppUserModelId.
        /// </summary>
        private readonly HashSet<string> _ignoredAppIds = new(StringComparer.OrdinalIgnoreCase)
        {
            "4DF9E0F8.Netflix_mcm4njqhnhss8!Netflix.App",
            "12030rocksdanister.LivelyWallpaper_97hta09mmv6hy!App",
            "Microsoft.MSPaint_8wekyb3d8bbwe!Microsoft.MSPaint",
            "3138AweZip.AweZip_ffd303wmbhcjt!App",
            "WarnerBros.Interactive.WMScreenerApp_ktmk1xygcecda!App",
            "ApexBusinessComputing.APEXMovies_mn87s9zc58nkm!App",
            "PandoraMediaInc.29680B314EFC2_n619g4d5j0fnw!App",
            "DolbyLaboratories.DolbyAccess_rz1tebttyb220!App",
        };
        /// <summary>
        /// Processes whose focus and foreground events FocusTracker drops entirely, before any
        /// last-process state is updated.
        /// </summary>
        private readonly HashSet<string> _ignoreFocusChangeProcessNames = new(StringComparer.OrdinalIgnoreCase)
        {
            "logioptionsplus_agent"
        };

        private IntegrationOptions()
        {
        }

        public static IntegrationOptions Default { get; } = new();

        public int MinElementArea => 2000; // 40 x 50

        /// <summary>
        /// A null process counts as ignored. Because &amp;&amp; binds tighter than ||, "notepad" is
        /// ignored only when it has no AppUserModelId. The DisplayName prefix test uses
        /// culture-sensitive, case-sensitive StartsWith, and the image path test looks for the
        /// shown folder segment in any case.
        /// </summary>
        public bool IsIgnored(ProcessInfo process)
        {
            return process == null ||
                _ignoredProcessNames.Contains(process.Name) ||
                process.HasAppUserModelId && _ignoredAppIds.Contains(process.AppUserModelId) ||
                process.Name.Equals("notepad", StringComparison.OrdinalIgnoreCase) && !process.HasAppUserModelId ||
                process.DisplayName.StartsWith("Adobe ") ||
                 /* Ignore all Steam games */ process.FullImageName.IndexOf(@"\steamapps\", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// The two class-name checks run before the style check, so those classes bypass it.
        /// </summary>
        public bool IsIgnored(HWND hwnd)
        {
            var className = PInvoke.GetClassName(hwnd, 256) ?? string.Empty;

            if (className is "UnityWndClass" or "UnrealWindow")
            {
                // Activity monitor causes more harm than good on Unity/Unreal games.
                return true;
            }

            if (className is "Chrome_WidgetWin_1")
            {
                // Let this one through - we want the activity monitor on browser page windows.
                return false;
            }

            // The style from GWL_STYLE is cast to 32 bits. HasFlag requires every bit of
            // WS_OVERLAPPEDWINDOW, so for example a fixed-size dialog without a sizing frame or
            // maximize box is ignored.
            var style = (WINDOW_STYLE)(uint)PInvoke.GetWindowLongPtr(hwnd, WINDOW_LONG_PTR_INDEX.GWL_STYLE);
            if (!style.HasFlag(WINDOW_STYLE.WS_OVERLAPPEDWINDOW))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null or unknown name returns false.
        /// </summary>
        public bool ShouldReleaseFocusedElement(string processName)
        {
            return _officeProcessNames.Contains(processName);
        }

        public bool ShouldIgnoreFocusChange(ProcessInfo process)
        {
            return _ignoreFocusChangeProcessNames.Contains(process.Name);
        }
    }
}
