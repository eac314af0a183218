/*
 * Declares the main window view model. It exposes child view models, managers for extensions and
 * Steam downloads, commands for launching and opening web pages, Steam and game status flags,
 * theme and view-mode state, and lifecycle entry points: PreInit, Init, Shutdown, ViewLoadedAsync
 * and SetupNavigation. Minimize and unminimize are requested through events rather than direct
 * calls.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Launcher.Extensions;
using Launcher.Extensions.ViewModels;
using Launcher.Steam;
using Launcher.ViewModels.Shell.Banners;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels
{
    /// <summary>Interface of the MainWindow ViewModel.</summary>
    internal interface ILauncherViewModel : IRequestCloseViewModel
    {
        /// <summary>
        /// The event is declared here rather than inherited from INotifyPropertyChanged, so code
        /// holding this interface subscribes to it directly.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;

        event EventHandler ViewModelReady;
        event EventHandler RequestMinimize;
        event EventHandler RequestUnminimize;

        ISteamDownloadManager SteamDownloadManager { get; }

        IExtensionManager ExtensionManager { get; }

        INewsViewModel NewsViewModel { get; }
        IPresetsViewModel PresetsViewModel { get; }
        IParametersViewModel Parameters { get; }
        INotificationsViewModel NotificationsViewModel { get; }
        /// <summary>
        /// Exposed as a concrete type with a setter, unlike the interface-typed child view models
        /// above.
        /// </summary>
        MainProgressBarViewModel MainProgressBarViewModel { get; set; }

        /// <summary>
        /// The NotNull contract says the collection itself is never null, though it may be empty.
        /// </summary>
        [NotNull]
        ObservableCollection<string> Profiles { get; }

        [NotNull]
        ObservableCollection<LanguageViewModel> Languages { get; }

        bool IsGameRunning { get; set; }

        bool IsSteamOnline { get; }
        bool IsSteamRunning { get; }
        bool IsSteamInitialized { get; }

        /// <summary>
        /// UsedImplicitly keeps code analysis from flagging the property as unused when its readers
        /// are outside compiled references, such as bindings.
        /// </summary>
        [UsedImplicitly(ImplicitUseTargetFlags.Itself)]
        string GameFolder { get; }

        ExtensionManagementViewModel ExtensionManagementViewModel { get; }
        ICommand PlayGame { get; }
        ICommand PlayDayZWithPreset { get; }

        ICommand LoadOrderCommand { get; set; }

        ICommand OpenWebPage { get; }
        ICommand OpenWebPageByUrl { get; }
        ICommand OpenWebPageTracked { get; }

        ILocalExtensionStorage LocalExtensionStorage { get; }

        SteamUgcDownloadManager SteamUgcManager { get; }

        IGameExecutor GameExecutor { get; }

        int ActiveThemeIndex { get; set; }

        bool FirstTimeInitInProgress { get; set; }

        bool IsAppActive { get; set; }
        MainViewMode MainViewMode { get; set; }

        bool IsSafeModeEnabled { get; }
        bool IsWpfHardwareAccelerationDisabled { get; }
        VisualThemeViewModel ActiveTheme{
            get; 
        }
        BannersViewModel BannersViewModel { get; }
        void PreInit();
        void Init();
        void Shutdown();
        Task ViewLoadedAsync();
        void SetupNavigation();
    }
}
