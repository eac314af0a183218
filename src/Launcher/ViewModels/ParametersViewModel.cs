/*
 * Builds the launcher's list of command-line parameter definitions and lets the UI browse, filter,
 * enable and favorite them. Each definition reads and writes its enabled flag and value in the
 * application settings through value adapters. The constructor only wires settings events,
 * commands and an empty collection. Initialize must run next: it fills the collection, applies
 * saved favorites, creates the grouped "all" view and the favorites view, and creates the reset
 * command. GetCommandLine joins the active definitions into one string, and Shutdown writes the
 * favorite ids back to a JSON file in the app data folder.
 */
using Launcher.Properties;
using Launcher.ViewModels.Parameters;
using log4net;
using SharedResources;
using SharedResources.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Utils;
using Utils.IO;

namespace Launcher.ViewModels
{
    /// <summary>
    /// The parameters view model.
    /// </summary>
    internal class ParametersViewModel : ViewModel, IParametersViewModel, ILegacyGameParametersProvider
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ParametersViewModel));

        /// <summary>
        /// The application locator.
        /// </summary>
        private readonly IApplicationLocator _appLocator;

        /// <summary>
        /// The application settings.
        /// </summary>
        private readonly IApplicationSettings _appSet;

        /// <summary>
        /// The known paths service.
        /// </summary>
        private readonly IKnownPathsService _knownPathsService;

        /// <summary>
        /// The default allocators.
        /// </summary>
        private static readonly IDictionary<string, Func<string>> DefaultAllocators = new Dictionary<string, Func<string>>(StringComparer.InvariantCultureIgnoreCase)
                                                                                          {
                                                                                              { "tbb3malloc_bi", () => "Intel TBB 3 allocator (tbb3malloc_bi)" },
                                                                                              { "tbb4malloc_bi", () => "Intel TBB 4 allocator (tbb4malloc_bi) (Default)" },
                                                                                              { "tbb4malloc_bi_x64", () => "Intel TBB 4 allocator - 64-bit (tbb4malloc_bi_x64) (Default)" },
                                                                                              { "jemalloc_bi", () => "JEMalloc allocator (jemalloc_bi)" },
                                                                                              { "jemalloc_bi_x64", () => "JEMalloc allocator - 64-bit (jemalloc_bi_x64)" },
                                                                                              { "tcmalloc_bi", () => "TCMalloc allocator (tcmalloc_bi)" },
                                                                                              { "nedmalloc_bi", () => "NedMalloc allocator (nedmalloc_bi)" }
                                                                                          };

        /// <summary>
        /// The DayZ folder.
        /// </summary>
        private string _dayzFolder;

        /// <summary>
        /// The profiles collection.
        /// </summary>
        private ObservableCollection<string> _profilesCollection;

        /// <summary>
        /// Occurs when [preferred platform changed].
        /// </summary>
        public event EventHandler PreferredPlatformChanged;

        /// <summary>
        /// The filter text.
        /// </summary>
        private string _filterText;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParametersViewModel"/> class.
        /// </summary>
        /// <param name="appSettings">
        /// The application Settings.
        /// </param>
        /// <param name="appLocator">
        /// The application locator.
        /// </param>
        /// <param name="knownPathsService">
        /// The known paths service.
        /// </param>
        public ParametersViewModel(IAppSettings appSettings, IApplicationLocator appLocator, IKnownPathsService knownPathsService)
        {
            _appLocator = appLocator;
            _knownPathsService = knownPathsService;
            // Only the ApplicationSettings section is kept, and every value adapter built in
            // Initialize reads and writes this same object, so it is the single store for
            // parameter values.
            _appSet = appSettings.ApplicationSettings;
            _appSet.SettingChanging += AppSetOnSettingChanging;
            _appSet.PropertyChanged += AppSetOnPropertyChanged;
            // ToggleFavoriteExecute refreshes BasicParametersView, which exists only after
            // Initialize, so this command relies on Initialize having run first.
            ToggleFavorite = new RelayCommand<IBasicParameterDefinition>(ToggleFavoriteExecute, null);
            // The collection is created here so ResetFavoriteParams, GetCommandLine and the views
            // always find an instance; it stays empty until Initialize fills it.
            ParameterDefinitions = new ObservableCollection<IBasicParameterDefinition>();
            ResetFavoritesParameters = new RelayCommand(ResetFavoriteParams,null);
        }

        /// <summary>
        /// Defines the handler for the PropertyChange in the app settings.
        /// </summary>
        /// <param name="sender">The sender.</param><param name="e">The e.</param>
        private void AppSetOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the Platform setting matters here; every other settings property
            // change is ignored by this handler.
            if (e.PropertyName == "Platform")
            {
                // Listeners get this view model as the sender, not the settings object that raised
                // the change.
                this.PreferredPlatformChanged.Raise(this, EventArgs.Empty);

                // The refresh is dispatched through the UI-thread helper because a
                // ListCollectionView must be refreshed on the thread that owns it.
                Utils.Presentation.Execute.OnUIThread(() =>
                {
                    // Before Initialize there is no view yet, so a platform change at that point
                    // only raises PreferredPlatformChanged.
                    if (AllParametersView != null)
                    {
                        AllParametersView.Refresh();
                    }
                });
            }
        }

        /// <summary>
        /// Defines the handler for setting change in application settings.
        /// </summary>
        /// <param name="sender">s</param><param name="e">ev</param>
        private void AppSetOnSettingChanging(object sender, System.Configuration.SettingChangingEventArgs e)
        {

        }

        /// <summary>
        /// Gets or sets a value indicating whether is favorites empty.
        /// </summary>
        public bool IsFavoritesEmpty
        {
            get { return _isFavoritesEmpty; }
            // Only ToggleFavoriteExecute assigns this, so it stays false until the first favorite
            // toggle.
            private set { SetValue(ref _isFavoritesEmpty, value); }
        }

        /// <summary>
        /// Gets the parameter definitions.
        /// </summary>
        /// <value>The parameter definitions.</value>
        public ObservableCollection<IBasicParameterDefinition> ParameterDefinitions { get; private set; }
        /// <summary>
        /// Backing field for EnabledParametersCount, recomputed by UpdateParametersStats.
        /// </summary>
        private int _enabledParametersCount;
        /// <summary>
        /// Gets the all parameters view.
        /// </summary>
        public ICollectionView AllParametersView { get; private set; }
        /// <summary>
        /// Gets the reset to default command.
        /// </summary>
        public ICommand ResetToDefaultCommand { get; private set; }
        /// <summary>
        /// Gets the toggle favorite.
        /// </summary>
        /// <value>The toggle favorite.</value>
        public ICommand ToggleFavorite { get; private set; }
        /// <summary>
        /// Gets or sets the reset favorites parameters.
        /// </summary>
        public ICommand ResetFavoritesParameters { get; set; }
        /// <summary>
        /// Gets or sets the basic parameters view.
        /// </summary>
        public ListCollectionView BasicParametersView { get; set; }
        /// <summary>
        /// Backing field for IsFavoritesEmpty.
        /// </summary>
        private bool _isFavoritesEmpty;

        /// <summary>
        /// Gets the EnabledParametersCount
        /// </summary>
        public int EnabledParametersCount
        {
            get { return _enabledParametersCount; }
            // UpdateParametersStats normally writes this after any change to a definition, so a
            // value set from outside lasts only until the next recount.
            set { SetValue(ref _enabledParametersCount, value); }
        }

        /// <summary>
        /// Gets the string that represents the formed command line.
        /// </summary>
        /// <returns></returns>
        public string GetCommandLine()
        {
            // Definitions are emitted in collection order, which is the order of the array in
            // Initialize.
            var sb = new StringBuilder();
            // A definition is included when it is visible and not ignored, and it is either
            // enabled or always present. An always-present definition goes in even when disabled.
            foreach (var param in ParameterDefinitions.Where(t => t.IsVisible && !t.Ignore).Where(t => t.IsEnabled || t.IsAlwaysPresent))
            {
                // Concatenation uses each definition's ToString, and every entry gets a trailing
                // space. For example, with only window and name enabled the result is "<window
                // text> <name text> ". With nothing active the result is an empty string.
                sb.Append(param + " ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gets or sets the filter text.
        /// </summary>
        public string FilterText
        {
            get { return _filterText; }
            set
            {
                // The view is refreshed only when SetValue reports that the text actually changed,
                // so setting the same text twice does not re-filter.
                if (SetValue(ref _filterText, value))
                {
                    if (AllParametersView != null)
                    {
                        // The refresh runs OnAllParametersFilter again against the new text.
                        AllParametersView.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the is battl eye enabled.
        /// </summary>
        public bool IsBattlEyeEnabled
        {
            // These three properties pass straight through to the settings object and keep no copy
            // in the view model.
            get { return _appSet.UseBattleEye; }
            set { _appSet.UseBattleEye = value; }
        }

        /// <summary>
        /// Gets or sets the is file patching enabled.
        /// </summary>
        public bool IsFilePatchingEnabled
        {
            get { return _appSet.EnableFilePatching; }
            set { _appSet.EnableFilePatching = value; }
        }

        /// <summary>
        /// Gets or sets the is headless client enabled.
        /// </summary>
        public bool IsHeadlessClientEnabled
        {
            get { return _appSet.Client; }
            set { _appSet.Client = value; }
        }

        /// <summary>
        /// Be called on application shutdown.
        /// </summary>
        public void Shutdown()
        {
            // Only favorite ids are written here; parameter values already live in the settings
            // object through the adapters.
            SaveSettings();
        }

        /// <summary>
        /// Be called when the application is starting.
        /// </summary>
        /// <param name="dayzFolder">
        /// The dayz Folder.
        /// </param>
        /// <param name="profiles">
        /// The profiles.
        /// </param>
        public void Initialize(string dayzFolder, ObservableCollection<string> profiles)
        {
            // The folder becomes the base path for the parameter-file definition, and the profiles
            // collection is kept for later use.
            _dayzFolder = dayzFolder;
            _profilesCollection = profiles;
            _profilesCollection.CollectionChanged += (sender, args) => { var defs = ParameterDefinitions; };

            // Each group is one shared instance passed to all of its definitions, so grouping on
            // "Group" collects them together and UpdateParametersStats can cast each view group's
            // name back to ParameterGroup.
            ParameterGroup paramGroupBasic = new ParameterGroup(Strings.Parameter_Group_Basic_DisplayName, "basic");
            ParameterGroup paramGroupAdvanced = new ParameterGroup(Strings.Parameter_Group_Advanced_DisplayName, "advanced");
            ParameterGroup paramGroupClient = new ParameterGroup(Strings.Parameter_Group_Client_DisplayName, "client");
            ParameterGroup paramGroupAuthor = new ParameterGroup(Strings.Parameter_Group_Author_DisplayName, "author");

            // The array order here sets both the display order and the order of switches in
            // GetCommandLine. Each definition pairs an enabled-flag adapter with a value adapter
            // for the same settings entry.
            ParameterDefinitions.SetRange(new IBasicParameterDefinition[]
                {
                    new FolderListParameterDefinition(paramGroupBasic, new AppSettingsValueAdapter<bool>(_appSet, a => a.Mod), new AppSettingsValueAdapter<string>(_appSet, a => a.ModValue))
                        {
                            // Among the initializers below: the raw command-line entry has an
                            // empty switch, IsRaw and SurrogateName "[commandLine]", and it is
                            // visible only if CmdValue is non-blank when Initialize runs. The port
                            // limits are 0 to 65535 in steps of 1. The two combo definitions get
                            // their choices from ReloadWorlds and ReloadNoPause.
                            DisplayText = Strings.Parameter_Mod_DisplayName,
                            Description = Strings.Parameter_Mod_Description,
                            CommandLineParameter = "mod",
                            FolderListSeparator = ";"
                        },
                        new BasicParameterDefinition(paramGroupBasic, new AppSettingsValueAdapter<bool>(_appSet, a => a.Window))
                        {
                            DisplayText = Strings.Parameter_Window_DisplayName,
                            Description = Strings.Parameter_Window_Description,
                            CommandLineParameter = "window"
                        },
                        new TextValueParameterDefinition(paramGroupBasic, new AppSettingsValueAdapter<bool>(_appSet, a => a.Name), new AppSettingsValueAdapter<string>(_appSet, a => a.NameValue))
                        {
                            DisplayText = Strings.Parameter_Name_DisplayName,
                            Description = Strings.Parameter_Name_Description,
                            CommandLineParameter = "name"
                        },
                        new TextValueParameterDefinition(paramGroupBasic, new AppSettingsValueAdapter<bool>(_appSet, a => a.Cmd), new AppSettingsValueAdapter<string>(_appSet, a => a.CmdValue))
                        {
                            DisplayText = Strings.Parameter_CommandLine_DisplayName,
                            Description = Strings.Parameter_CommandLine_Description,
                            SubNote = Strings.Parameter_CommandLine_Note,
                            CommandLineParameter = "",
                            IsVisible = !string.IsNullOrWhiteSpace(_appSet.CmdValue),
                            IsRaw = true,
                            SurrogateName = "[commandLine]"
                        },
                        new FileParameterDefinition(paramGroupAdvanced, new AppSettingsValueAdapter<bool>(_appSet, a => a.Par), new AppSettingsValueAdapter<string>(_appSet, a => a.ParValue))
                        {
                            DisplayText = Strings.Parameter_Par_DisplayName,
                            Description = Strings.Parameter_Par_Description,
                            Filter = FileDialogHelper.Build(new FileDialogFilterItems { { Strings.Parameter_Par_ParameterFileFilter, "*.par; *.txt" }, { Strings.FileDialog_AllFilesFilter, "*.*" } }),
                            CommandLineParameter = "par",
                            BasePath = dayzFolder
                        },
                        new BasicParameterDefinition(paramGroupAdvanced, new AppSettingsValueAdapter<bool>(_appSet, a => a.FilePatching))
                        {
                            DisplayText = Strings.Parameter_Filepatching_DisplayName,
                            Description = Strings.Parameter_Filepatching_Description,
                            CommandLineParameter = "filePatching"
                        },
                        new BasicParameterDefinition(paramGroupAdvanced, new AppSettingsValueAdapter<bool>(_appSet, a => a.DoLogs))
                        {
                            DisplayText = Strings.Parameter_Dologs_DisplayName,
                            Description = Strings.Parameter_Dologs_Description,
                            CommandLineParameter = "doLogs"
                        },
                        
                        new ComboParameterDefinition(paramGroupAdvanced, new AppSettingsValueAdapter<bool>(_appSet, a => a.World), new AppSettingsValueAdapter<string>(_appSet, a => a.WorldValue), ReloadWorlds)
                        {
                            DisplayText = Strings.Parameter_World_DisplayName,
                            Description = Strings.Parameter_World_Description,
                            CommandLineParameter = "world",
                        },
                        new FolderParameterDefinition(paramGroupAdvanced, new AppSettingsValueAdapter<bool>(_appSet, a => a.Profiles), new AppSettingsValueAdapter<string>(_appSet, a => a.ProfilesValue))
                        {
                            DisplayText = Strings.Parameter_Profiles_DisplayName,
                            Description = Strings.Parameter_Profiles_Description,
                            CommandLineParameter = "profiles"
                        },
                        new FolderParameterDefinition(paramGroupAdvanced, new AppSettingsValueAdapter<bool>(_appSet, a => a.Mission), new AppSettingsValueAdapter<string>(_appSet, a => a.MissionValue))
                        {
                            DisplayText = Strings.Parameter_Mission_DisplayName,
                            Description = Strings.Parameter_Mission_Description,
                            CommandLineParameter = "mission"
                        },
                        new TextValueParameterDefinition(paramGroupClient, new AppSettingsValueAdapter<bool>(_appSet, a => a.Connect), new AppSettingsValueAdapter<string>(_appSet, a => a.ConnectValue))
                        {
                            DisplayText = Strings.Parameter_Connect_DisplayName,
                            Description = Strings.Parameter_Connect_Description,
                            CommandLineParameter = "connect"
                        },
                        new IntegerValueParameterDefinition(paramGroupClient, new AppSettingsValueAdapter<bool>(_appSet, a => a.Port), new AppSettingsValueAdapter<int>(_appSet, a => a.PortValue))
                        {
                            DisplayText = Strings.Parameter_Port_DisplayName,
                            Description = Strings.Parameter_Port_Description,
                            Minimum = 0,
                            Maximum = 65535,
                            Increment = 1,
                            CommandLineParameter = "port"
                        },
                        new TextValueParameterDefinition(paramGroupClient, new AppSettingsValueAdapter<bool>(_appSet, a => a.Password), new AppSettingsValueAdapter<string>(_appSet, a => a.PasswordValue))
                        {
                            DisplayText = Strings.Parameter_Password_DisplayName,
                            Description = Strings.Parameter_Password_Description,
                            CommandLineParameter = "password"
                        },

                        new BasicParameterDefinition(paramGroupAuthor, new AppSettingsValueAdapter<bool>(_appSet, a => a.Buldozer))
                        {
                            DisplayText = Strings.Parameter_Buldozer_DisplayName,
                            Description = Strings.Parameter_Buldozer_Description,
                            CommandLineParameter = "buldozer"
                        },

                        new ComboParameterDefinition(paramGroupAuthor, new AppSettingsValueAdapter<bool>(_appSet, a => a.NoPause), new AppSettingsValueAdapter<string>(_appSet, a => a.NoPauseValue), ReloadNoPause)
                        {
                            DisplayText = Strings.Parameter_Nopause_DisplayName,
                            Description = Strings.Parameter_Nopause_Description,
                            CommandLineParameter = "noPause"
                        },
                });

            // Favorites are loaded before the PropertyChanged handlers are attached and before
            // AllParametersView exists. Attaching handlers first would make every IsFavorite
            // change call UpdateParametersStats, which dereferences AllParametersView.Groups while
            // it is still null.
            LoadSettings();

            foreach (IBasicParameterDefinition definition in ParameterDefinitions)
            {
                // Any property change on any definition triggers a full recount in
                // UpdateParametersStats.
                definition.PropertyChanged += DefinitionOnPropertyChanged;
            }

            // Both views wrap the same collection but apply different filters, so one definition
            // can appear in both.
            AllParametersView = new ListCollectionView(ParameterDefinitions);
            // Items are grouped by the value of their Group property, so each view group's Name is
            // a ParameterGroup instance.
            AllParametersView.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
            AllParametersView.Filter += OnAllParametersFilter;
            // The refresh runs the filter and builds Groups now, so UpdateParametersStats below
            // sees the groups.
            AllParametersView.Refresh();

            // This view shows favorites plus the raw command-line entry, as decided by
            // OnBasicFilter.
            BasicParametersView = new ListCollectionView(ParameterDefinitions);
            BasicParametersView.Filter += OnBasicFilter;

            // Counts are first computed here, once both the definitions and the grouped view
            // exist.
            UpdateParametersStats();
            // ResetToDefaultCommand stays null until this point in Initialize.
            ResetToDefaultCommand = new RelayCommand(() =>
                {
                    // Any answer other than Yes, including closing the box, leaves every
                    // definition unchanged.
                    if (ModernMessageBox.Show(_appLocator.Current.MainWindow, Strings.Parameters_Question_ResetToDefault_Body, Strings.Parameters_Question_ResetToDefault_Caption, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                    {
                        return;
                    }

                    foreach (IBasicParameterDefinition definition in ParameterDefinitions)
                    {
                        // The reset only clears each enabled flag; the stored values stay in the
                        // settings. Each change goes through DefinitionOnPropertyChanged, which
                        // updates the counts.
                        definition.IsEnabled = false;
                    }
                }, null);
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        private void SaveSettings()
        {
            // Only the ids of favorite definitions are stored, so the file has no enabled flags or
            // values.
            string filepath = GetConfigurationFilePath();
            ParameterSettingsData settings = new ParameterSettingsData();
            foreach (var parameterDefinition in ParameterDefinitions.Where(t => t.IsFavorite))
            {
                // Favorites are matched back by these ids in LoadSettings.
                settings.FavoriteParameters.Add(parameterDefinition.Id);
            }

            JsonSerializerHelper.SerializeToFile(filepath, settings);
        }

        /// <summary>
        /// Loads the settings.
        /// </summary>
        private void LoadSettings()
        {
            // load saved parameters
            var filepath = GetConfigurationFilePath();
            // This flag becomes true only when a saved favorites list was found and applied. If
            // the file is missing, or the result or its list is null, the defaults are used
            // instead.
            bool resetFavoriteParams = false;
            if (File.Exists(filepath))
            {
                var parameters = JsonSerializerHelper.DeserializeFromFile(filepath, new ParameterSettingsData());
                if (parameters != null && parameters.FavoriteParameters != null)
                {
                    // The copy allows a case-insensitive Contains, so a stored "Window" matches
                    // the id "window".
                    List<string> favoriteParams = new List<string>(parameters.FavoriteParameters);
                    foreach (var parameterDefinition in ParameterDefinitions)
                    {
                        // Every definition is set explicitly, so a definition whose id is not in
                        // the file loses any favorite flag it had.
                        parameterDefinition.IsFavorite = favoriteParams.Contains(parameterDefinition.Id, StringComparer.InvariantCultureIgnoreCase);
                    }

                    resetFavoriteParams = true;
                }
            }

            if (!resetFavoriteParams)
            {
                // Without usable saved data, the defaults from ResetFavoriteParams apply.
                ResetFavoriteParams();
            }
        }

        /// <summary>
        /// Updates the profiles.
        /// </summary>
        /// <param name="profiles">
        /// The profiles.
        /// </param>
        public void UpdateProfiles(ObservableCollection<string> profiles) { }

        /// <summary>
        /// The handler for the PropertyChanged event of the definition.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="propertyChangedEventArgs">
        /// The args.
        /// </param>
        private void DefinitionOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The handler does not check which property changed, so it recounts on every
            // notification.
            UpdateParametersStats();
        }

        /// <summary>
        /// Updates the parameters stats.
        /// </summary>
        private void UpdateParametersStats()
        {
            // The count takes enabled, visible definitions and leaves out always-present ones. For
            // example, with four enabled definitions, one hidden and one always present, the count
            // is 2.
            EnabledParametersCount = ParameterDefinitions.Count(t => t.IsEnabled && t.IsVisible && !t.IsAlwaysPresent);

            // update the groups
            foreach (ParameterGroup group in AllParametersView.Groups.OfType<CollectionViewGroup>().Select(t => (ParameterGroup)t.Name))
            {
                // This recounts for each group that the view currently lists. A ListCollectionView
                // creates groups only for items that pass its filter, so a group hidden by the
                // filter text keeps its previous count.
                group.EnabledParametersCount = ParameterDefinitions.Count(t => Equals(t.Group, group) && t.IsEnabled && t.IsVisible && !t.IsAlwaysPresent);
            }
        }

        /// <summary>
        /// Resets the favorite parameters.
        /// </summary>
        private void ResetFavoriteParams()
        {
            // If there is no collection, the method returns without changing anything.
            if (ParameterDefinitions == null)
            {
                return;
            }

            // By default only the definitions with ids "window" and "name" are favorites, and the
            // match ignores case.
            string[] favoriteParameters = new string[] { "window", "name" };
            foreach (var parameterDefinition in ParameterDefinitions)
            {
                parameterDefinition.IsFavorite = favoriteParameters.Contains(parameterDefinition.Id, StringComparer.InvariantCultureIgnoreCase);
            }

            // During Initialize this runs from LoadSettings before BasicParametersView exists, so
            // the refresh happens only on later calls, such as the ResetFavoritesParameters
            // command.
            if (BasicParametersView != null)
            {
                BasicParametersView.Refresh();
            }
        }

        /// <summary>
        /// Toggles the specified favorite parameter
        /// </summary>
        /// <param name="p">The parameter.</param>
        private void ToggleFavoriteExecute(IBasicParameterDefinition p)
        {
            p.IsFavorite = !p.IsFavorite;
            // The view does not re-filter when an item's properties change, so it is refreshed by
            // hand after the flag flips.
            BasicParametersView.Refresh();

            // IsEmpty is read after the refresh. While the raw command-line entry is visible, it
            // keeps this view non-empty even with no favorites.
            IsFavoritesEmpty = BasicParametersView.IsEmpty;
        }

        /// <summary>
        /// Gets the configuration file path.
        /// </summary>
        /// <returns>System.String.</returns>
        private string GetConfigurationFilePath()
        {
            // SaveSettings and LoadSettings both use this fixed file name in the app data folder.
            return Path.Combine(_knownPathsService.AppDataFolderPath, "Parameters.json");
        }

        /// <summary>
        /// Reloads the worlds.
        /// </summary>
        /// <returns>System.Collections.Generic.IDictionary&lt;System.String, System.String&gt;.</returns>
        private IDictionary<string, string> ReloadWorlds()
        {
            Dictionary<string, string> worlds = new Dictionary<string, string>();
            // The world combo always offers a single choice, with key "empty" and a localized
            // label.
            worlds.Add(new KeyValuePair<string, string>("empty", Strings.Parameter_World_Empty));
            return worlds;
        }

        /// <summary>
        /// Reloads the no pause.
        /// </summary>
        /// <returns>IDictionary&lt;System.String, System.String&gt;</returns>
        private IDictionary<string, string> ReloadNoPause()
        {
            // The noPause combo offers the keys "0" and "1", each with a localized label.
            return new Dictionary<string, string>
                       {
                           { "0", Strings.Parameter_Nopause_Graphics },
                           { "1", Strings.Parameter_Nopause_Graphics_Sounds }
                       };
        }

        /// <summary>
        /// Reloads the profiles.
        /// </summary>
        /// <returns>A dictionary representing the available profiles.</returns>
        private IDictionary<string, string> ReloadProfiles()
        {
            return _profilesCollection.Distinct().OrderBy(t => t).ToDictionary(t => t, t => t);
        }

        /// <summary>
        /// Determines whether the specified parameter is allowed to be displayed on the UI.
        /// </summary>
        /// <param name="p">The parameter to check.</param>
        /// <returns>True if should be shown; false otherwise.</returns>
        private bool OnAllParametersFilter(object p)
        {
            // Anything that is not a parameter definition is hidden.
            var param = p as IBasicParameterDefinition;
            if (param == null)
            {
                return false;
            }

            // A hidden definition is excluded whatever the filter text is.
            if (!param.IsVisible)
            {
                return false;
            }

            // A null or whitespace filter shows every visible definition.
            if (!string.IsNullOrWhiteSpace(FilterText))
            {
                // The match is a case-insensitive substring search on the switch name, the display
                // text or the group's display text, and null fields count as empty. For example,
                // "port" matches the port switch, and typing part of a group's name shows all of
                // that group's entries.
                bool isMatched = (param.CommandLineParameter ?? "").IndexOf(FilterText, StringComparison.InvariantCultureIgnoreCase) > -1
                                 || (param.DisplayText ?? "").IndexOf(FilterText, StringComparison.InvariantCultureIgnoreCase) > -1
                                 || (param.Group?.DisplayText ?? "").IndexOf(FilterText, StringComparison.InvariantCultureIgnoreCase) > -1;

                return isMatched;
            }

            return true;
        }

        private bool OnBasicFilter(object p)
        {
            var param = p as IBasicParameterDefinition;
            // Visibility is checked first, so the raw command-line entry is not shown when hidden.
            // When it is visible, it appears even though it is not a favorite.
            return param != null && param.IsVisible && (param.IsFavorite || param.Id == "[commandLine]");
        }
    }
}
