/*
 * Exposes a server's details as WPF dependency properties that the control's template can bind to:
 * version, map, players, endpoint, gameplay settings, DLC and mod lists with their status counts,
 * and commands. Most properties only store what the owner supplies, each with a default and a CLR
 * wrapper. Three inputs, IsRequiredDlcMissing, RequiresExpansion and IsRequiredExpansionMissing,
 * share one change callback. That callback recomputes two derived flags,
 * IsRequiredDlcMissingButApexNotRequired and IsRequiredDlcMissingAndApexRequired, so the template
 * can bind to single booleans instead of combining the inputs itself. The static constructor makes
 * WPF look up a default style keyed by this type.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Launcher.Steam.Servers;
using Launcher.ViewModels.Servers;

namespace Launcher.Views.Servers.Controls
{
    internal class ServerDetailCustomControl : Control
    {
        /// <summary>
        /// First of the three inputs to the derived DLC flags; any change to it runs
        /// PropertyChangedCallback, whether it comes from a binding, a style or a direct set. A
        /// change only fires when the value actually differs, so setting true over true recomputes
        /// nothing.
        /// </summary>
        public static readonly DependencyProperty IsRequiredDlcMissingProperty =
            DependencyProperty.Register("IsRequiredDlcMissing", typeof(bool), typeof(ServerDetailCustomControl), new PropertyMetadata(false, PropertyChangedCallback));

        /// <summary>
        /// Holds a command supplied by the owner; nothing in this class executes it or checks
        /// CanExecute, it is only stored for binding.
        /// </summary>
        public static readonly DependencyProperty GetDlcsCommandProperty =
            DependencyProperty.Register("GetDlcsCommand", typeof(ICommand), typeof(ServerDetailCustomControl), new PropertyMetadata(null));

        public static readonly DependencyProperty DlcItemsProperty =
            DependencyProperty.Register("DlcItems", typeof(ObservableCollection<ServerDlcItem>), typeof(ServerDetailCustomControl), new PropertyMetadata(null));

        /// <summary>
        /// Stored as supplied, with no callback; none of the derived flags read it.
        /// </summary>
        public static readonly DependencyProperty IsLegacyVersionProperty =
            DependencyProperty.Register("IsLegacyVersion", typeof(bool), typeof(ServerDetailCustomControl), new PropertyMetadata(false));

        public static readonly DependencyProperty ShowModDetailsCommandProperty =
            DependencyProperty.Register("ShowModDetailsCommand", typeof(ICommand), typeof(ServerDetailCustomControl), new PropertyMetadata(null));

        /// <summary>
        /// CurrentGameVersion and GameVersion are two separate Version values, both null until set.
        /// IsGameVersionMismatch below is not computed from them in this class and must be set by
        /// the owner.
        /// </summary>
        public static readonly DependencyProperty CurrentGameVersionProperty =
            DependencyProperty.Register("CurrentGameVersion", typeof(Version), typeof(ServerDetailCustomControl), new PropertyMetadata(null));

        public static readonly DependencyProperty IsGameVersionMismatchProperty =
            DependencyProperty.Register("IsGameVersionMismatch", typeof(bool), typeof(ServerDetailCustomControl), new PropertyMetadata(false));

        public static readonly DependencyProperty IsAdvancedFlightModelEnabledProperty =
            DependencyProperty.Register("IsAdvancedFlightModelEnabled", typeof(bool), typeof(ServerDetailCustomControl), new PropertyMetadata(false));

        /// <summary>
        /// A collection of mod view models, distinct from Mods further down, which holds plain
        /// strings; neither is synchronised with the other here.
        /// </summary>
        public static readonly DependencyProperty ModViewModelProperty =
            DependencyProperty.Register("ModViewModel", typeof(ObservableCollection<ModViewModel>), typeof(ServerDetailCustomControl), new PropertyMetadata(null));

        /// <summary>
        /// These four counts default to 0 and are stored as given; they are not derived from
        /// ModViewModel or Mods, so the owner must keep them consistent with the lists.
        /// </summary>
        public static readonly DependencyProperty UnknownModCountProperty =
            DependencyProperty.Register("UnknownModCount", typeof(int), typeof(ServerDetailCustomControl), new PropertyMetadata(0));

        public static readonly DependencyProperty OkModsCountProperty =
            DependencyProperty.Register("OkModsCount", typeof(int), typeof(ServerDetailCustomControl), new PropertyMetadata(0));

        public static readonly DependencyProperty WarningModsCountProperty =
            DependencyProperty.Register("WarningModsCount", typeof(int), typeof(ServerDetailCustomControl), new PropertyMetadata(0));

        public static readonly DependencyProperty ErrorModCountProperty =
            DependencyProperty.Register("ErrorModCount", typeof(int), typeof(ServerDetailCustomControl), new PropertyMetadata(0));

        public static readonly DependencyProperty GameVersionProperty = 
            DependencyProperty.Register("GameVersion", typeof(Version), typeof(ServerDetailCustomControl), new PropertyMetadata(null));

        public static readonly DependencyProperty MapNameProperty =
            DependencyProperty.Register("MapName", typeof(string), typeof(ServerDetailCustomControl), new PropertyMetadata(null));

        public static readonly DependencyProperty DownloadableContentProperty =
            DependencyProperty.Register("DownloadableContent", typeof(ObservableCollection<string>), typeof(ServerDetailCustomControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ModsProperty =
            DependencyProperty.Register("Mods", typeof(ObservableCollection<string>), typeof(ServerDetailCustomControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ServerCharacteristicsProperty =
            DependencyProperty.Register("ServerCharacteristics", typeof(string), typeof(ServerDetailCustomControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ServerShardTProperty =
            DependencyProperty.Register("ServerShardT", typeof(string), typeof(ServerDetailCustomControl), new PropertyMetadata(null));

        /// <summary>
        /// The registered name is "EnvironmentTimeMulT", which differs from this field's name; XAML
        /// and bindings address the property by the registered name. The default is 0f.
        /// </summary>
        public static readonly DependencyProperty EnvironmentTimeMulProperty =
            DependencyProperty.Register("EnvironmentTimeMulT", typeof(float), typeof(ServerDetailCustomControl), new PropertyMetadata(0f));

        /// <summary>
        /// Registered as "EnvironmentNightTimeMulT", matching its CLR wrapper rather than this
        /// field's name; the default is 0f.
        /// </summary>
        public static readonly DependencyProperty EnvironmentNightTimeMulProperty =
            DependencyProperty.Register("EnvironmentNightTimeMulT", typeof(float), typeof(ServerDetailCustomControl), new PropertyMetadata(0f));

        public static readonly DependencyProperty IpAddressProperty =
            DependencyProperty.Register("IpAddress", typeof(string), typeof(ServerDetailCustomControl), new PropertyMetadata(null));

        /// <summary>
        /// Nullable with a null default rather than 0, so a template can tell an unset port apart
        /// from a numeric value.
        /// </summary>
        public static readonly DependencyProperty PortProperty =
            DependencyProperty.Register("Port", typeof(int?), typeof(ServerDetailCustomControl), new PropertyMetadata(null));

        public static readonly DependencyProperty MaxPlayersProperty =
            DependencyProperty.Register("MaxPlayers", typeof(int), typeof(ServerDetailCustomControl), new PropertyMetadata(0));

        public static readonly DependencyProperty CurrentPlayersProperty =
            DependencyProperty.Register("CurrentPlayers", typeof(int), typeof(ServerDetailCustomControl), new PropertyMetadata(0));

        public static readonly DependencyProperty DlcStringProperty =
            DependencyProperty.Register("DlcString", typeof(string), typeof(ServerDetailCustomControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ModStringProperty =
            DependencyProperty.Register("ModString", typeof(string), typeof(ServerDetailCustomControl), new PropertyMetadata(null));

        /// <summary>
        /// Nullable enum with a null default; the default value must be null or a boxed member of
        /// the enum, otherwise registration would fail.
        /// </summary>
        public static readonly DependencyProperty PlatformProperty =
            DependencyProperty.Register("Platform", typeof(Launcher.ViewModels.Servers.Platform?), typeof(ServerDetailCustomControl), new PropertyMetadata(null));

        public static readonly DependencyProperty IsCrosshairEnabledProperty =
            DependencyProperty.Register("IsCrosshairEnabled", typeof(bool), typeof(ServerDetailCustomControl), new PropertyMetadata(false));

        public static readonly DependencyProperty IsThirdPersonViewEnabledProperty =
            DependencyProperty.Register("IsThirdPersonViewEnabled", typeof(bool), typeof(ServerDetailCustomControl), new PropertyMetadata(false));

        /// <summary>
        /// Enum-typed properties need a default of the exact enum type; PlayerDensity.Empty,
        /// SessionState.None and ServerJoinButtonMode.Join fill that role for their properties.
        /// </summary>
        public static readonly DependencyProperty PlayerDensityProperty =
            DependencyProperty.Register("PlayerDensity", typeof(PlayerDensity), typeof(ServerDetailCustomControl), new PropertyMetadata(PlayerDensity.Empty));

        public static readonly DependencyProperty SessionStateProperty =
            DependencyProperty.Register("SessionState", typeof(SessionState), typeof(ServerDetailCustomControl), new PropertyMetadata(SessionState.None));

        /// <summary>
        /// Second input to the derived DLC flags; it shares PropertyChangedCallback with the other
        /// two inputs.
        /// </summary>
        public static readonly DependencyProperty RequiresExpansionProperty =
            DependencyProperty.Register("RequiresExpansion", typeof(bool), typeof(ServerDetailCustomControl), new PropertyMetadata(false, PropertyChangedCallback));

        /// <summary>
        /// Third input to the derived DLC flags, and the only one read by both of them.
        /// </summary>
        public static readonly DependencyProperty IsRequiredExpansionMissingProperty =
            DependencyProperty.Register("IsRequiredExpansionMissing", typeof(bool), typeof(ServerDetailCustomControl), new PropertyMetadata(false, PropertyChangedCallback));

        public static readonly DependencyProperty ServerJoinButtonModeProperty =
            DependencyProperty.Register("ServerJoinButtonMode", typeof(ServerJoinButtonMode), typeof(ServerDetailCustomControl), new PropertyMetadata(ServerJoinButtonMode.Join));

        /// <summary>
        /// Derived flag, written only by UpdateComputedProperties. It has no callback of its own,
        /// so writing it from there does not recurse. A value set directly by a caller is
        /// overwritten at the next change of any input.
        /// </summary>
        public static readonly DependencyProperty IsRequiredDlcMissingButApexNotRequiredProperty =
            DependencyProperty.Register("IsRequiredDlcMissingButApexNotRequired", typeof(bool), typeof(ServerDetailCustomControl), new PropertyMetadata(false));

        /// <summary>
        /// Derived flag, also written only by UpdateComputedProperties. Its default of false agrees
        /// with the formula at the inputs' defaults, so no recompute is needed before the first
        /// change.
        /// </summary>
        public static readonly DependencyProperty IsRequiredDlcMissingAndApexRequiredProperty =
            DependencyProperty.Register("IsRequiredDlcMissingAndApexRequired", typeof(bool), typeof(ServerDetailCustomControl), new PropertyMetadata(false));

        /// <summary>
        /// The CLR wrappers here only forward to GetValue and SetValue. XAML and bindings call
        /// SetValue directly and skip these wrappers, so any logic that must run on change belongs
        /// in a metadata callback, as with the three DLC inputs.
        /// </summary>
        public bool IsRequiredDlcMissing
        {
            get { return (bool)GetValue(IsRequiredDlcMissingProperty); }
            set { SetValue(IsRequiredDlcMissingProperty, value); }
        }

        public ICommand GetDlcsCommand
        {
            get { return (ICommand)GetValue(GetDlcsCommandProperty); }
            set { SetValue(GetDlcsCommandProperty, value); }
        }

        public ObservableCollection<ServerDlcItem> DlcItems
        {
            get { return (ObservableCollection<ServerDlcItem>)GetValue(DlcItemsProperty); }
            set { SetValue(DlcItemsProperty, value); }
        }

        public bool IsLegacyVersion
        {
            get { return (bool)GetValue(IsLegacyVersionProperty); }
            set { SetValue(IsLegacyVersionProperty, value); }
        }

        public ICommand ShowModDetailsCommand
        {
            get { return (ICommand)GetValue(ShowModDetailsCommandProperty); }
            set { SetValue(ShowModDetailsCommandProperty, value); }
        }

        public Version CurrentGameVersion
        {
            get { return (Version)GetValue(CurrentGameVersionProperty); }
            set { SetValue(CurrentGameVersionProperty, value); }
        }

        public bool IsGameVersionMismatch
        {
            get { return (bool)GetValue(IsGameVersionMismatchProperty); }
            set { SetValue(IsGameVersionMismatchProperty, value); }
        }

        public bool IsAdvancedFlightModelEnabled
        {
            get { return (bool)GetValue(IsAdvancedFlightModelEnabledProperty); }
            set { SetValue(IsAdvancedFlightModelEnabledProperty, value); }
        }

        public ObservableCollection<ModViewModel> ModViewModel
        {
            get { return (ObservableCollection<ModViewModel>)GetValue(ModViewModelProperty); }
            set { SetValue(ModViewModelProperty, value); }
        }

        public int UnknownModCount
        {
            get { return (int)GetValue(UnknownModCountProperty); }
            set { SetValue(UnknownModCountProperty, value); }
        }

        public int OkModsCount
        {
            get { return (int)GetValue(OkModsCountProperty); }
            set { SetValue(OkModsCountProperty, value); }
        }

        public int WarningModsCount
        {
            get { return (int)GetValue(WarningModsCountProperty); }
            set { SetValue(WarningModsCountProperty, value); }
        }

        public int ErrorModCount
        {
            get { return (int)GetValue(ErrorModCountProperty); }
            set { SetValue(ErrorModCountProperty, value); }
        }

        public SessionState SessionState
        {
            get { return (SessionState)GetValue(SessionStateProperty); }
            set { SetValue(SessionStateProperty, value); }
        }

        public bool IsCrosshairEnabled
        {
            get { return (bool)GetValue(IsCrosshairEnabledProperty); }
            set { SetValue(IsCrosshairEnabledProperty, value); }
        }

        public bool IsThirdPersonViewEnabled
        {
            get { return (bool)GetValue(IsThirdPersonViewEnabledProperty); }
            set { SetValue(IsThirdPersonViewEnabledProperty, value); }
        }

        public PlayerDensity PlayerDensity
        {
            get { return (PlayerDensity)GetValue(PlayerDensityProperty); }
            set { SetValue(PlayerDensityProperty, value); }
        }

        public Version GameVersion
        {
            get { return (Version)GetValue(GameVersionProperty); }
            set { SetValue(GameVersionProperty, value); }
        }

        public string MapName
        {
            get { return (string)GetValue(MapNameProperty); }
            set { SetValue(MapNameProperty, value); }
        }

        public ObservableCollection<string> DownloadableContent
        {
            get { return (ObservableCollection<string>)GetValue(DownloadableContentProperty); }
            set { SetValue(DownloadableContentProperty, value); }
        }

        public ObservableCollection<string> Mods
        {
            get { return (ObservableCollection<string>)GetValue(ModsProperty); }
            set { SetValue(ModsProperty, value); }
        }

        public string ServerCharacteristics
        {
            get { return (string)GetValue(ServerCharacteristicsProperty); }
            set { SetValue(ServerCharacteristicsProperty, value); }
        }

        public string ServerShardT
        {
            get { return (string)GetValue(ServerShardTProperty); }
            set { SetValue(ServerShardTProperty, value); }
        }

        public float EnvironmentTimeMulT
        {
            get { return (float)GetValue(EnvironmentTimeMulProperty); }
            set { SetValue(EnvironmentTimeMulProperty, value); }
        }

        public float EnvironmentNightTimeMulT
        {
            get { return (float)GetValue(EnvironmentNightTimeMulProperty); }
            set { SetValue(EnvironmentNightTimeMulProperty, value); }
        }

        public string IpAddress
        {
            get { return (string)GetValue(IpAddressProperty); }
            set { SetValue(IpAddressProperty, value); }
        }

        public int? Port
        {
            get { return (int?)GetValue(PortProperty); }
            set { SetValue(PortProperty, value); }
        }

        public int MaxPlayers
        {
            get { return (int)GetValue(MaxPlayersProperty); }
            set { SetValue(MaxPlayersProperty, value); }
        }

        public int CurrentPlayers
        {
            get { return (int)GetValue(CurrentPlayersProperty); }
            set { SetValue(CurrentPlayersProperty, value); }
        }

        public string DlcString
        {
            get { return (string)GetValue(DlcStringProperty); }
            set { SetValue(DlcStringProperty, value); }
        }

        public string ModString
        {
            get { return (string)GetValue(ModStringProperty); }
            set { SetValue(ModStringProperty, value); }
        }

        public Launcher.ViewModels.Servers.Platform? Platform
        {
            get { return (Launcher.ViewModels.Servers.Platform?)GetValue(PlatformProperty); }
            set { SetValue(PlatformProperty, value); }
        }

        public bool RequiresExpansion
        {
            get { return (bool)GetValue(RequiresExpansionProperty); }
            set { SetValue(RequiresExpansionProperty, value); }
        }

        public bool IsRequiredExpansionMissing
        {
            get { return (bool)GetValue(IsRequiredExpansionMissingProperty); }
            set { SetValue(IsRequiredExpansionMissingProperty, value); }
        }

        public ServerJoinButtonMode ServerJoinButtonMode
        {
            get { return (ServerJoinButtonMode)GetValue(ServerJoinButtonModeProperty); }
            set { SetValue(ServerJoinButtonModeProperty, value); }
        }

        public bool IsRequiredDlcMissingButApexNotRequired
        {
            get { return (bool)GetValue(IsRequiredDlcMissingButApexNotRequiredProperty); }
            set { SetValue(IsRequiredDlcMissingButApexNotRequiredProperty, value); }
        }

        public bool IsRequiredDlcMissingAndApexRequired
        {
            get { return (bool)GetValue(IsRequiredDlcMissingAndApexRequiredProperty); }
            set { SetValue(IsRequiredDlcMissingAndApexRequiredProperty, value); }
        }

        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look for a style keyed by this type in the theme
        /// resources. Without it the control would fall back to the base Control style and have no
        /// template to show.
        /// </summary>
        static ServerDetailCustomControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (ServerDetailCustomControl),
                new FrameworkPropertyMetadata(typeof (ServerDetailCustomControl)));
        }

        /// <summary>
        /// Registered as the change callback of all three DLC inputs. WPF passes the owner as a
        /// DependencyObject, so it is cast back before the derived flags are recomputed; anything
        /// that is not this control is ignored.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var self = dependencyObject as ServerDetailCustomControl;
            if (self != null)
            {
                UpdateComputedProperties(self);
            }
        }

        /// <summary>
        /// Recomputes both derived flags from the current values of the three inputs, whichever of
        /// them changed. Because it reads all three each time, the order in which the inputs are
        /// set does not matter; the result after the last change is the same.
        /// </summary>
        private static void UpdateComputedProperties(ServerDetailCustomControl self)
        {
            if (self == null)
            { 
                return;
            }

            // Example: DLC missing, RequiresExpansion true, IsRequiredExpansionMissing true gives
            // true && (false || false) = false. With IsRequiredExpansionMissing false, the same
            // inputs give true && (false || true) = true. With RequiresExpansion false, the result
            // is true whatever the expansion flag says.
            self.IsRequiredDlcMissingButApexNotRequired = (self.IsRequiredDlcMissing && (!self.RequiresExpansion || !self.IsRequiredExpansionMissing));
            // Reads only IsRequiredDlcMissing and IsRequiredExpansionMissing, not
            // RequiresExpansion. For example, true and true give true here, and any false input
            // gives false.
            self.IsRequiredDlcMissingAndApexRequired = (self.IsRequiredDlcMissing && (self.IsRequiredExpansionMissing));
        }
    }
}
