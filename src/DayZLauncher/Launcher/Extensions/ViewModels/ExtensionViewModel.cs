/*
 * Wraps one mod record (ExtensionInfo) as a bindable WPF view model for the launcher's mod list.
 * It copies the record's fields into notifying properties and derives a single ModStatus,
 * dependency counts and summaries, 32/64-bit library info with a tooltip, a progress value and a
 * lazily loaded preview image. It also exposes commands to open the mod's folder or web page,
 * remove or unsubscribe it, repair it and show its dependencies. The constructor subscribes to the
 * load manager, dependency manager and parameters view model, and SetExtensionInfo subscribes to
 * the record's own events. Every handler reruns the matching Update* method on the UI thread, and
 * UpdateProperties calls those methods in an order where each step reads values an earlier one has
 * set.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Launcher.Components;
using Launcher.Extensions.Models;
using Launcher.Properties;
using Launcher.ViewModels;
using Launcher.Views;
using log4net;
using SharedResources;
using SharedResources.Mvvm;
using Utils;
using Utils.Fun;
using Utils.IO;
using Utils.Presentation;
using Utils.Steam;

namespace Launcher.Extensions.ViewModels
{
    internal partial class ExtensionViewModel : ViewModel
    {
        /// <summary>
        /// Shared by all instances; used to log exceptions from IsLoaded and from the loaded-list
        /// handler, and to log unsubscribe and repair actions.
        /// </summary>
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
        /// <summary>
        /// Lazy and static, so the image is decoded once, on first use, and then shared by every
        /// non-local mod that has no preview of its own.
        /// </summary>
        private static readonly Lazy<ImageSource> WorkshopModPlaceholderThumbnail = new Lazy<ImageSource>(() => BitmapImageHelper.CreateImageSourceFromUri(PackProtocol.CreateContentFilePackUri("/Themes/DefaultStyle/Images/DayzModPlaceholdder.jpg").ToString(), 200));
        /// <summary>
        /// Fallback for local mods whose folder has no thumbnail file; it is read only when the
        /// local thumbnail lookup in UpdatePreviewImage falls back to it.
        /// </summary>
        private static readonly Lazy<ImageSource> LocalModPlaceholderThumnail = new Lazy<ImageSource>(() => BitmapImageHelper.CreateImageSourceFromUri(PackProtocol.CreateContentFilePackUri("/Themes/DefaultStyle/Images/DayzModWs.jpg").ToString(), 200));

        /// <summary>
        /// Owning management view model. It answers IsLoaded, supplies download progress, and gives
        /// access to the extension manager, the Steam facade and the dialog service. The public
        /// constructor rejects null.
        /// </summary>
        private readonly ExtensionManagementViewModel _parent;
        private readonly ILoadedExtensionsManager _loadManager;
        private readonly IDependencyManager _dependencyManager;
        private readonly IParametersViewModel _parametersViewModel;
        private string _author;
        private bool _autoIncluded;
        private bool _canChangeAutomaticUpdateSettings;
        private bool _canOpenWebPage;
        private bool _canRepair;
        private bool _canUnsubscribe;
        /// <summary>
        /// Written only through the CorruptionReason setter, which also derives IsCorrupted from
        /// it.
        /// </summary>
        private ModCorruptionViewModel _corruptionReason;
        private string _dependenciesList;
        /// <summary>
        /// Number of mods this mod requires, copied from ExtensionInfo.DependencyCount.
        /// </summary>
        private int _dependencyCount;
        private DependencyStatusViewModel _dependencyStatus;
        /// <summary>
        /// Number of known mods that depend on this one, as reported by the dependency manager;
        /// this is the reverse direction of _dependencyCount.
        /// </summary>
        private int _dependiesCount;
        private string _displayName;
        private ExtensionInfo _extensionInfo;
        private ExtensionSignatureStatus _extensionSignatureStatus;
        private ExtensionSource _extensionSource;
        private bool _isAutomaticUpdateEnabled;
        private bool _isBusy;
        private bool _isCorrupted;
        private bool _isDependecySatisfied;
        private bool _isDependency;
        private bool _isExpanded;
        private bool _isFresh;
        private bool _isInstalled;
        private bool _isProgressIndeterminate;
        private bool _isProgressVisible;
        private bool _isQueuedForProcessing;
        private bool _isReady;

        /// <summary>
        /// Kept in step by the ExtensionSource setter rather than set on its own.
        /// </summary>
        private bool _isSteamWorkshopEnabled;
        private bool _isUpdateAvailable;
        private bool _wasUpdated;
        private DateTime? _lastUpdateDate;
        private string _locationHint;
        private string _source;
        private string _url;
        private double _progress;
        private int _satisfiedDependencyCount;
        private ModStatus _modStatus;
        /// <summary>
        /// Held as a Lazy so the image is only built when a binding first reads PreviewImage;
        /// UpdatePreviewImage replaces it whenever the record is refreshed.
        /// </summary>
        private Lazy<ImageSource> _previewImage;

        /// <summary>
        /// Filled by UpdateBitnessInfo from the record's extension libraries.
        /// </summary>
        public bool ContainsGameExtensionLibrary32bit
        {
            get { return _containsGameExtensionLibrary32Bit; }
            set { SetValue(ref _containsGameExtensionLibrary32Bit, value); }
        }

        public bool ContainsGameExtensionLibrary64bit
        {
            get { return _containsGameExtensionLibrary64Bit; }
            set { SetValue(ref _containsGameExtensionLibrary64Bit, value); }
        }

        public bool IsSteamWorkshopEnabled
        {
            get { return _isSteamWorkshopEnabled; }
            set { SetValue(ref _isSteamWorkshopEnabled, value); }
        }

        public DependencyStatusViewModel DependencyStatus
        {
            get { return _dependencyStatus; }
            set { SetValue(ref _dependencyStatus, value); }
        }


        /// <summary>
        /// Text listing the mods that depend on this one, built in UpdateDependencyInfo.
        /// </summary>
        public string DependenciesList
        {
            get { return _dependenciesList; }
            set { SetValue(ref _dependenciesList, value); }
        }

        public string LocationHint
        {
            get { return _locationHint; }
            set { SetValue(ref _locationHint, value); }
        }


        /// <summary>
        /// Each command is created once in InitializeCommands; instances built by
        /// CreateEmptyForTest leave them all null.
        /// </summary>
        public ICommand OpenFolder { get; private set; }
        public ICommand OpenWebPage { get; private set; }
        public ICommand ShowDependencies { get; private set; }
        public ICommand Repair { get; private set; }
        public ICommand Remove { get; private set; }
        public ICommand CopyToFolder { get; private set; }
        public ICommand CopyToLocalMod { get; private set; }

        public bool IsProgressIndeterminate
        {
            get { return _isProgressIndeterminate; }
            set { SetValue(ref _isProgressIndeterminate, value); }
        }

        public bool IsProgressVisible
        {
            get { return _isProgressVisible; }
            set { SetValue(ref _isProgressVisible, value); }
        }

        /// <summary>
        /// Percentage from 0 to 100, set by UpdateProgressStatus from the parent's download
        /// fraction and by UpdateProgress from byte counts.
        /// </summary>
        public double Progress
        {
            get { return _progress; }
            set
            {
                SetValue(ref _progress, value);
            }
        }

        public bool IsDependency
        {
            get { return _isDependency; }
            set { SetValue(ref _isDependency, value); }
        }

        /// <summary>
        /// Count of mods depending on this one; IsDependency is set to true whenever it is above
        /// zero.
        /// </summary>
        public int DependiesCount
        {
            get { return _dependiesCount; }
            set { SetValue(ref _dependiesCount, value); }
        }


        /// <summary>
        /// True when SatisfiedDependencyCount reaches DependencyCount. UpdateModState treats false
        /// as missing dependencies.
        /// </summary>
        public bool IsDependecySatisfied
        {
            get { return _isDependecySatisfied; }
            set { SetValue(ref _isDependecySatisfied, value); }
        }

        /// <summary>
        /// When this mod is loaded, only satisfied Steam dependencies that are also loaded are
        /// counted; otherwise every satisfied dependency definition counts.
        /// </summary>
        public int SatisfiedDependencyCount
        {
            get { return _satisfiedDependencyCount; }
            set { SetValue(ref _satisfiedDependencyCount, value); }
        }

        public int DependencyCount
        {
            get { return _dependencyCount; }
            set { SetValue(ref _dependencyCount, value); }
        }

        /// <summary>
        /// Plain auto-property with no change notification; UpdateLabels sets it to the watched
        /// folders of all AutoIncludedLabel labels, joined with "; ".
        /// </summary>
        public string AutoIncludedFolderPath { get; set; }

        /// <summary>
        /// True when the record carries at least one AutoIncludedLabel among its transient labels.
        /// </summary>
        public bool AutoIncluded
        {
            get { return _autoIncluded; }
            set { SetValue(ref _autoIncluded, value); }
        }

        public bool WasUpdated
        {
            get { return _wasUpdated; }
            set { SetValue(ref _wasUpdated, value); }
        }

        public bool IsInstalled
        {
            get { return _isInstalled; }
            set { SetValue(ref _isInstalled, value); }
        }

        public ExtensionSignatureStatus ExtensionSignatureStatus
        {
            get { return _extensionSignatureStatus; }
            set { SetValue(ref _extensionSignatureStatus, value); }
        }

        /// <summary>
        /// Derived by UpdateModState from the other flags. UpdateProgressStatus and UpdateProgress
        /// read it to decide whether to show progress.
        /// </summary>
        public ModStatus ModStatus
        {
            get { return _modStatus; }
            set { SetValue(ref _modStatus, value); }
        }

        /// <summary>
        /// Set by SetExtensionSource. It decides the unsubscribe path and the preview image source.
        /// </summary>
        public ExtensionSource ExtensionSource
        {
            get { return _extensionSource; }
            set
            {
                SetValue(ref _extensionSource, value);
                // Runs after the field is stored, so both Steam and SteamUGC turn workshop
                // features on and every other source turns them off.
                IsSteamWorkshopEnabled = value == ExtensionSource.Steam || value == ExtensionSource.SteamUGC;
            }
        }

        public bool IsCorrupted
        {
            get { return _isCorrupted; }
            set { SetValue(ref _isCorrupted, value); }
        }

        /// <summary>
        /// The value must not be null, because the setter reads its Status right after storing it.
        /// </summary>
        public ModCorruptionViewModel CorruptionReason
        {
            get { return _corruptionReason; }
            set
            {
                SetValue(ref _corruptionReason, value);
                // Any status other than OK marks the mod corrupted, so a Corrupted or Unknown
                // reason both set IsCorrupted to true.
                IsCorrupted = !CorruptionReason.Status.Equals(ModCorruptionViewModelStatus.OK);
            }
        }

        /// <summary>
        /// Only UpdateProperties and the test factory set this; it mirrors the record's IsBusy and
        /// gates the Repair command.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            private set { SetValue(ref _isBusy, value); }
        }

        public bool CanRepair
        {
            get { return _canRepair; }
            set { SetValue(ref _canRepair, value); }
        }

        public string Url
        {
            get { return _url; }
            set { SetValue(ref _url, value); }
        }

        public bool CanOpenWebPage
        {
            get { return _canOpenWebPage; }
            set { SetValue(ref _canOpenWebPage, value); }
        }

        public bool CanUnsubscribe
        {
            get { return _canUnsubscribe; }
            set { SetValue(ref _canUnsubscribe, value); }
        }

        public bool CanChangeAutomaticUpdateSettings
        {
            get { return _canChangeAutomaticUpdateSettings; }
            set { SetValue(ref _canChangeAutomaticUpdateSettings, value); }
        }

        public string Source
        {
            get { return _source; }
            set { SetValue(ref _source, value); }
        }

        public ExtensionInfo ExtensionInfo
        {
            get { return _extensionInfo; }
            set { SetValue(ref _extensionInfo, value); }
        }

        public bool IsReady
        {
            get { return _isReady; }
            set { SetValue(ref _isReady, value); }
        }

        public bool IsFresh
        {
            get { return _isFresh; }
            set { SetValue(ref _isFresh, value); }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { SetValue(ref _displayName, value); }
        }


        /// <summary>
        /// Has no backing field: the getter asks the parent every time, and the setter asks the
        /// parent to load or unload instead of storing a value.
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                try
                {
                    // Exceptions are logged and then rethrown, so the caller or binding still sees
                    // the failure.
                    return _parent.IsLoaded(this);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    throw;
                }
            }
            set
            {
                // Comparing with the parent's current state avoids loading a mod that is already
                // loaded or unloading one that is not.
                if (value == IsLoaded)
                {
                    return;
                }
                if (value)
                {
                    // A mod that is not installed cannot be marked for loading; the user is told
                    // why and the state stays unchanged.
                    if (!ExtensionInfo.IsInstalled)
                    {
                        ModernMessageBox.Show(MessageBoxTemplates.ExtensionManager_CanMarkNotInstalledExtensionForLoad, DisplayName);
                        return;
                    }

                    // Runs a fresh integrity check through the extension manager instead of
                    // trusting the cached IsCorrupted flag. The message still shows the
                    // CorruptionReason text from the last UpdateProperties.
                    if (_parent.ExtensionManager.CheckExtensionIntegrity(ExtensionInfo) is ModCorruptedResult)
                    {
                        ModernMessageBox.Show(MessageBoxTemplates.ExtensionManager_CanMarkCorruptedExtensionForLoad_Reason, DisplayName, CorruptionReason.DisplayString, CorruptionReason.DisplayDescription);
                        return;
                    }
                    // try resolve dependencies first
                    _parent.LoadWithDependencies(new[] { ExtensionInfo.Identifier });
                    // Raised by hand because there is no field for SetValue to compare; bindings
                    // then re-read the getter, which asks the parent again.
                    NotifyPropertyChanged();
                }
                else
                {
                    _parent.Unload(ExtensionInfo);
                    NotifyPropertyChanged();
                }
            }
        }


        /// <summary>
        /// The setter writes through to the record, so a UI toggle changes the model.
        /// UpdateProperties sets it from the model, which writes the same value back.
        /// </summary>
        public bool IsAutomaticUpdateEnabled
        {
            get { return _isAutomaticUpdateEnabled; }
            set
            {
                SetValue(ref _isAutomaticUpdateEnabled, value);
                // Runs even when SetValue found no change, so the record always receives the
                // value.
                ExtensionInfo.IsAutomaticUpdateEnabled = value;
            }
        }

        public bool IsUpdateAvailable
        {
            get { return _isUpdateAvailable; }
            set { SetValue(ref _isUpdateAvailable, value); }
        }
        public bool IsQueuedForProcessing
        {
            get { return _isQueuedForProcessing; }
            set { SetValue(ref _isQueuedForProcessing, value); }
        }


        /// <summary>
        /// Null until UpdatePreviewImage has run. Reading Value is what triggers the actual image
        /// load.
        /// </summary>
        public ImageSource PreviewImage
        {
            get { return _previewImage != null ? _previewImage.Value : null; }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { SetValue(ref _isExpanded, value); }
        }

        public string Author
        {
            get { return _author; }
            set { SetValue(ref _author, value); }
        }

        public DateTime? LastUpdateDate
        {
            get { return _lastUpdateDate; }
            set { SetValue(ref _lastUpdateDate, value); }
        }
        /// <summary>
        /// Prefers measuring the content that exists on disk. Example: with no local object or a
        /// missing path, the stored ExtensionInfo.FileSystemSpaceRequired is returned; with an
        /// existing folder, its measured size is returned, and 0 if the measurement yields null.
        /// </summary>
        public ulong FileSystemSpaceRequired
        {
            get
            {
                // if we don't have local content we can't calculate required fs space for now, revert to storage info
                if (ExtensionInfo.FileSystemObject == null || !ExtensionInfo.FileSystemObject.Exists)
                {
                    return ExtensionInfo.FileSystemSpaceRequired;
                }

                ulong? size = FileSystemUtils.GetFileSystemObjectSize(ExtensionInfo.FileSystemObject);
                return size ?? 0;
            }
        }

        /// <summary>
        /// The full path of the mod's file or folder, or null when the record has no file system
        /// object.
        /// </summary>
        public string LocalName
        {
            get
            {
                if (ExtensionInfo.FileSystemObject == null)
                {
                    return null;
                }
                return ExtensionInfo.FileSystemObject.FullName;
            }
        }


        /// <summary>
        /// Set by UpdateBitnessInfo when the record reports neither 32-bit nor 64-bit extensions.
        /// </summary>
        public bool ContainsNoGameExtensionLibrary
        {
            get { return _containsNoGameExtensionLibrary; }
            set { SetValue(ref _containsNoGameExtensionLibrary, value); }
        }


        /// <summary>
        /// Read straight from the current ExtensionInfo; it is not cached.
        /// </summary>
        public IAddonIdentifier Identifier
        {
            get { return ExtensionInfo.Identifier; }
        }

        public PlatformViewModel PlatformViewModel
        {
            get { return _platformViewModel; }
        }

        /// <summary>
        /// Computed in UpdateBitnessInfo as true when the mod has no game extension library at all
        /// or has a 64-bit one.
        /// </summary>
        public bool MatchesPreferredPlatform
        {
            get { return _matchesPreferredPlatform; }
            set { this.SetValue(ref _matchesPreferredPlatform, value); }
        }

        public string PreferredPlatformMismatchMessage
        {
            get { return _preferredPlatformMismatchMessage; }
            private set { SetValue(ref _preferredPlatformMismatchMessage, value); }
        }

        public string PreferredPlatformMismatchTooltip
        {
            get { return _preferredPlatformMismatchTooltip; }
            private set { SetValue(ref _preferredPlatformMismatchTooltip, value); }
        }

        /// <summary>
        /// Used by CreateEmptyForTest. It leaves the services and ExtensionInfo null, subscribes to
        /// nothing and creates no commands.
        /// </summary>
        private ExtensionViewModel()
        {
        }

        /// <summary>
        /// Fields must be assigned before SetExtensionInfo, because its update steps call into
        /// _parent and both managers. loadManager and parametersViewModel are not checked, but
        /// their events are subscribed below, so they must be non-null too.
        /// </summary>
        public ExtensionViewModel(ExtensionInfo extensionInfo,
            [NotNull] ExtensionManagementViewModel parent,
            ILoadedExtensionsManager loadManager, [NotNull] IDependencyManager dependencyManager,
            IParametersViewModel parametersViewModel)
            : this()
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }

            if (dependencyManager == null)
            {
                throw new ArgumentNullException("dependencyManager");
            }

            _parent = parent;
            _loadManager = loadManager;
            _dependencyManager = dependencyManager;
            _parametersViewModel = parametersViewModel;
            // Throws ArgumentNullException for a null record. Otherwise it attaches the record's
            // events and fills every bindable property.
            SetExtensionInfo(extensionInfo);
            // Any change to the loaded list re-raises IsLoaded on every view model, whichever mod
            // changed.
            _loadManager.LoadedExtensionsListChanged += LoadedExtensionsOnCollectionChanged;
            _dependencyManager.DependencyChanged += ExtensionManagerOnDependencyChanged;
            // A platform preference change only recomputes the bitness and platform-match
            // properties.
            _parametersViewModel.PreferredPlatformChanged += ParametersViewModelOnPreferredPlatformChanged;

            // Commands are created last; their can-execute checks read ExtensionInfo, which is set
            // by now.
            InitializeCommands();
        }

        /// <summary>
        /// The event can be raised from any thread, so the update is marshalled to the UI thread
        /// and uses the current record.
        /// </summary>
        private void ParametersViewModelOnPreferredPlatformChanged(object sender, EventArgs eventArgs)
        {
            Execute.OnUIThread(() => UpdateBitnessInfo(ExtensionInfo));
        }

        /// <summary>
        /// Derives the per-bitness flags from the record's libraries, lists corrupted files, builds
        /// the platform tooltip and decides whether the mod matches the preferred platform.
        /// </summary>
        private void UpdateBitnessInfo(ExtensionInfo extensionInfo)
        {
            // The Supported flags test each library with Has; the Ok flags use HasCorrect. A
            // bitness counts as OK if any single library passes.
            _platformViewModel.Is32BitSupported = extensionInfo.ExtensionLibraries.Any(t => t.Has(Bitness.Bitness32));
            _platformViewModel.Is32BitOk = extensionInfo.ExtensionLibraries.Any(t => t.HasCorrect(Bitness.Bitness32));
            _platformViewModel.Is64BitSupported = extensionInfo.ExtensionLibraries.Any(t => t.Has(Bitness.Bitness64));
            _platformViewModel.Is64BitOk = extensionInfo.ExtensionLibraries.Any(t => t.HasCorrect(Bitness.Bitness64));
            _platformViewModel.ContainsGameExtensions = _platformViewModel.Is32BitSupported || _platformViewModel.Is64BitSupported;
            // SetRange replaces the list with the full paths of every library file whose IsCorrect
            // is false, across all libraries.
            _platformViewModel.CorruptedLibraries.SetRange(extensionInfo.ExtensionLibraries.SelectMany(t => t.Files).Where(t => !t.IsCorrect).Select(t => t.FullName));
            // The three Contains* properties come from different members of the record: the 32-bit
            // flag from the libraries' Has32Bit, and the 64-bit and none flags from
            // ContainsExtensions32 and ContainsExtensions64.
            ContainsGameExtensionLibrary32bit = extensionInfo.ExtensionLibraries.Any(t => t.Has32Bit);
            ContainsGameExtensionLibrary64bit = extensionInfo.ContainsExtensions64;
            ContainsNoGameExtensionLibrary = !extensionInfo.ContainsExtensions32 && !extensionInfo.ContainsExtensions64;

            // Example: a valid 32-bit library plus a corrupted 64-bit file gives the 32-bit OK
            // line, the 64-bit corrupted line, a blank line, the corrupted label, and "- name.dll"
            // (file name only) for that file.
            var stringBuilder = new StringBuilder();
            if (!_platformViewModel.Is32BitSupported && !_platformViewModel.Is64BitSupported)
            {
                // With no library of either bitness, the tooltip is just the no-extensions text.
                stringBuilder.AppendLine(Strings.ExtensionInfo_ToolTip_NoExtensions);
            }
            else
            {
                if (_platformViewModel.Is32BitSupported)
                {
                    if (_platformViewModel.Is32BitOk)
                    {
                        stringBuilder.AppendLine(Strings.ExtensionInfo_ToolTip_Contain32bitOk);
                    }
                    else
                    {
                        stringBuilder.AppendLine(Strings.ExtensionInfo_ToolTip_Contain32bitCorrupted);
                    }
                }
                if (_platformViewModel.Is64BitSupported)
                {
                    if (_platformViewModel.Is64BitOk)
                    {
                        stringBuilder.AppendLine(Strings.ExtensionInfo_ToolTip_Contain64bitOk);
                    }
                    else
                    {
                        stringBuilder.AppendLine(Strings.ExtensionInfo_ToolTip_Contain64bitCorrupted);
                    }
                }

                if (_platformViewModel.CorruptedLibraries.Any())
                {
                    // The first AppendLine ends the line in progress and adds an empty one, which
                    // separates the label from the status lines above.
                    stringBuilder.AppendLine().Append(Strings.ExtensionInfo_CorruptedGameExtensionsLabel);
                    foreach (var library in _platformViewModel.CorruptedLibraries)
                    {
                        stringBuilder.AppendLine().AppendFormat("- {0}", Path.GetFileName(library));
                    }
                }
            }

            // Trim removes the trailing newline left by the last AppendLine.
            _platformViewModel.ToolTip = stringBuilder.ToString().Trim();

            // Example: a mod with only 32-bit libraries gives false and shows the 64-bit-only flag
            // text; a mod with no libraries, or with any 64-bit one, matches.
            this.MatchesPreferredPlatform = this.ContainsNoGameExtensionLibrary || this.ContainsGameExtensionLibrary64bit;
            if (this.MatchesPreferredPlatform)
            {
                // On a match both the message and the tooltip are cleared; on a mismatch only the
                // message is set.
                this.PreferredPlatformMismatchMessage = this.PreferredPlatformMismatchTooltip = "";
            }
            else
            {
                this.PreferredPlatformMismatchMessage = Strings.ExtensionInfo_Flag64bitOnly;
            }
        }

        /// <summary>
        /// Created inline so that test instances from the private constructor also have one. It is
        /// exposed read-only through PlatformViewModel.
        /// </summary>
        private PlatformViewModel _platformViewModel = new PlatformViewModel();
        private bool _containsGameExtensionLibrary32Bit;
        private bool _containsGameExtensionLibrary64Bit;
        private bool _containsNoGameExtensionLibrary;
        private bool _matchesPreferredPlatform;
        private string _preferredPlatformMismatchMessage;
        private string _preferredPlatformMismatchTooltip;

        /// <summary>
        /// Open, Repair and ShowDependencies have can-execute checks; Remove, CopyToFolder and
        /// CopyToLocalMod are always enabled. UpdateProperties calls InvalidateRequerySuggested so
        /// WPF re-checks them.
        /// </summary>
        private void InitializeCommands()
        {
            OpenWebPage = new RelayCommand(OpenWebpageHandler, OpenWebPageHandlerCanOpen);
            OpenFolder = new RelayCommand(OpenFolderImpl, OpenFolderCanExecute);
            Remove = new RelayCommand(UnsubscribeImpl);
            Repair = new RelayCommand(RepairHandler, RepairHandlerCanExecute);
            ShowDependencies = new RelayCommand(ShowDependenciesHandler, ShowDependenciesHandlerCanExecute);
            CopyToFolder = new RelayCommand(CopyToFolderHandler);
            CopyToLocalMod = new RelayCommand(CopyToLocalModHandler);
        }

        /// <summary>
        /// Returns baseName if no folder by that name exists under path; otherwise it tries
        /// "baseName (1)", "baseName (2)" and so on. Example: with "Mod" and "Mod (1)" present, it
        /// returns "Mod (2)". Only directories are checked, not files.
        /// </summary>
        private static string GetFreeFolderName(string path, string baseName)
        {
            string name;
            if (!Directory.Exists(Path.Combine(path, baseName)))
            {
                return baseName;
            }
            var i = 1;
            do
            {
                name = string.Format("{0} ({1})", baseName, i++);
            } while (Directory.Exists(Path.Combine(path, name)));
            return name;
        }

        /// <summary>
        /// Reduces the flags to a single ModStatus by checking them in a fixed priority: busy
        /// first, then queued or update available, missing dependencies, corruption, not installed,
        /// and not ready. Callers must set the flags first.
        /// </summary>
        internal void UpdateModState()
        {
            // The values are read once into locals so every branch sees the same snapshot.
            var isBusy = IsBusy;
            var isUpdateAvailable = IsUpdateAvailable;
            var isCorrupted = IsCorrupted;
            var isQueued = IsQueuedForProcessing;
            var isInstalled = IsInstalled;
            var notReady = !IsReady;
            var dependenciesMissing = !IsDependecySatisfied;

            if (isBusy)
            {
                ModStatus = ModStatus.Busy;
            }
            else if (isInstalled && isQueued || isUpdateAvailable)
            {
                ModStatus = ModStatus.InstallationQueued;
            }
            else if (isInstalled && dependenciesMissing)
            {
                ModStatus = ModStatus.DependenciesMissing;
            }
            else if (isInstalled && isCorrupted)
            {
                ModStatus = ModStatus.Corrupted;
            }
            else if (!isInstalled && isQueued)
            {
                ModStatus = ModStatus.InstallationQueuedListed;
            }
            else if (!isInstalled)
            {
                ModStatus = ModStatus.Listed;
            }
            else if (notReady)
            {
                ModStatus = ModStatus.NotReady;
            }
            else
            {
                ModStatus = ModStatus.Ok;
            }
        }

        /// <summary>
        /// Builds an instance with no services, record or commands; only the given flags are set.
        /// CorruptionReason stays null and ModStatus keeps its default until UpdateModState is
        /// called.
        /// </summary>
        internal static ExtensionViewModel CreateEmptyForTest(bool isInstalled = false, bool isCorrupted = false, bool wasUpdated = false, bool isQueued = false, bool isBusy = false, bool isReady = false, bool isDependencySatisfied = true)
        {
            return new ExtensionViewModel()
            {
                IsBusy = isBusy,
                WasUpdated = wasUpdated,
                IsQueuedForProcessing = isQueued,
                IsCorrupted = isCorrupted,
                IsInstalled = isInstalled,
                IsReady = isReady,
                IsDependecySatisfied = isDependencySatisfied,
            };
        }


        /// <summary>
        /// Recomputes dependency data for the current record. UpdateModState runs here and also
        /// inside UpdateDependencyInfo's UI-thread block.
        /// </summary>
        private void ExtensionManagerOnDependencyChanged(object sender, EventArgs eventArgs)
        {
            UpdateDependencyInfo(ExtensionInfo);
            UpdateModState();
        }

        /// <summary>
        /// Counts on the calling thread and assigns the bindable properties on the UI thread. The
        /// block ends by calling UpdateModState so the status reflects the new satisfaction flag.
        /// </summary>
        private void UpdateDependencyInfo(ExtensionInfo extensionInfo)
        {
            var dependencyCount = extensionInfo.DependencyCount;
            // Counts every dependency definition the dependency manager reports as satisfied,
            // whatever its type.
            var satisfiedDependencyCount = extensionInfo.DependencyDefinitions.Count(_dependencyManager.IsSatisfied);
            // Only SteamDependencyInfo definitions that are satisfied and whose published id is
            // currently loaded count here. Example: 3 dependencies, 2 of them satisfied Steam
            // items, 1 of those loaded gives 1.
            var satisfiedDependencyLoadedCount = extensionInfo.DependencyDefinitions.OfType<SteamDependencyInfo>().Where(_dependencyManager.IsSatisfied).Count(t => _loadManager.IsLoaded(new SteamAddonIdentifier(t.ItemPublishedId)));
            Execute.OnUIThread(() =>
            {
                // The list text is built from the current ExtensionInfo property rather than the
                // parameter, and includes every mod known to depend on this one.
                DependenciesList = string.Format("Following mods are dependent on {0}:", DisplayName) + Environment.NewLine +
                         string.Join(Environment.NewLine, _dependencyManager.GetKnownDependies(ExtensionInfo).Select(t => "- " + t.DisplayName));
                DependencyCount = dependencyCount;
                // Example from above: a loaded mod gets 1 of 3 and is unsatisfied; an unloaded mod
                // gets 2 of 3 and is still unsatisfied.
                SatisfiedDependencyCount = IsLoaded ? satisfiedDependencyLoadedCount : satisfiedDependencyCount;
                // With zero dependencies, 0 <= 0 holds, so a mod without dependencies always
                // counts as satisfied.
                IsDependecySatisfied = DependencyCount <= SatisfiedDependencyCount;
                DependiesCount = _dependencyManager.GetDependiesCount(extensionInfo);
                IsDependency = DependiesCount > 0;
                UpdateModState();

                // The branch uses the local count taken before marshalling. Zero gives the
                // no-dependencies status, otherwise the satisfied or missing one; each carries the
                // count and whether it is above zero.
                if (dependencyCount == 0)
                {
                    DependencyStatus = new NoDependenciesDependencyStatusViewModel()
                    {
                        HasDependencies = DependencyCount > 0,
                        NumberOfDependencies = DependencyCount,
                    };
                }
                else
                {
                    if (IsDependecySatisfied)
                    {
                        DependencyStatus = new SatisfiedDependenciesDependencyStatusViewModel()
                        {
                            HasDependencies = DependencyCount > 0,
                            NumberOfDependencies = DependencyCount,
                        };
                    }
                    else
                    {
                         DependencyStatus = new MissingDependenciesDependenciesDependencyStatusViewModel()
                        {
                            HasDependencies = DependencyCount > 0,
                            NumberOfDependencies = DependencyCount,
                        };
                    }
                }
            });
        }

        /// <summary>
        /// Raises IsLoaded on the UI thread so bindings re-query the parent. Failures are logged
        /// and rethrown.
        /// </summary>
        private void LoadedExtensionsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                Execute.OnUIThread(() => NotifyPropertyChanged("IsLoaded"));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Uses object.Equals, so assigning an equal value raises no PropertyChanged and returns
        /// false. Property setters then still run their follow-up lines.
        /// </summary>
        protected override bool SetValue<T>(NotifyingProperty<T> propertyDescriptor, T value, bool forceUpdate = false)
        {
            //update only on actual value change
            if (Equals(propertyDescriptor.Value, value))
            {
                return false;
            }
            return base.SetValue(propertyDescriptor, value);
        }

        /// <summary>
        /// Two view models are equal when they wrap equal ExtensionInfo records, regardless of
        /// their own flags; instances of different types are never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            var other = ((ExtensionViewModel) (obj));
            return Equals(ExtensionInfo, other.ExtensionInfo);
        }

        public override int GetHashCode()
        {
            // Matches Equals by hashing only the record, and returns 0 when there is none, as with
            // test instances.
            return ExtensionInfo != null ? ExtensionInfo.GetHashCode() : 0;
        }

        /// <summary>
        /// A null record throws before any UI work. Event handlers are moved only when the record
        /// reference changes, so setting the same record again neither duplicates nor drops
        /// subscriptions; a full refresh happens every time.
        /// </summary>
        private void SetExtensionInfo([NotNull] ExtensionInfo extensionInfo)
        {
            if (extensionInfo == null)
            {
                throw new ArgumentNullException("extensionInfo");
            }
            Execute.OnUIThread(() =>
            {
                if (!ReferenceEquals(ExtensionInfo, extensionInfo))
                {
                    if (ExtensionInfo != null)
                    {
                        // Detaching from the old record stops its later events from updating this
                        // view model.
                        ExtensionInfo.PropertyChanged -= ExtensionInfoOnPropertyChanged;
                        ExtensionInfo.LabelsChanged -= ExtensionInfoOnLabelsChanged;
                        ExtensionInfo.DependenciesHasChanged -= ExtensionInfoOnDependenciesHasChanged;
                    }
                    ExtensionInfo = extensionInfo;
                    ExtensionInfo.PropertyChanged += ExtensionInfoOnPropertyChanged;
                    ExtensionInfo.LabelsChanged += ExtensionInfoOnLabelsChanged;
                    ExtensionInfo.DependenciesHasChanged += ExtensionInfoOnDependenciesHasChanged;
                }
                // UpdateProperties already calls UpdateLabels and UpdateDependencyInfo, so those
                // two run again right after it.
                UpdateProperties(extensionInfo);
                UpdateLabels(extensionInfo);
                UpdateDependencyInfo(extensionInfo);
            });
        }

        /// <summary>
        /// Not marshalled here because UpdateDependencyInfo does its own UI-thread assignment.
        /// </summary>
        private void ExtensionInfoOnDependenciesHasChanged(object sender, EventArgs eventArgs)
        {
            UpdateDependencyInfo((ExtensionInfo) sender);
        }

        /// <summary>
        /// The sender is cast to ExtensionInfo, so the event must come from a record.
        /// </summary>
        private void ExtensionInfoOnLabelsChanged(object sender, EventArgs e)
        {
            var extensionInfo = ((ExtensionInfo) sender);
            Execute.OnUIThread(() => UpdateLabels(extensionInfo));
        }

        private void UpdateLabels(ExtensionInfo extensionInfo)
        {
            // AutoIncluded is true if any label of this type is present.
            AutoIncluded = extensionInfo.TransientLabels.OfType<AutoIncludedLabel>().Any();
            AutoIncludedFolderPath = string.Join("; ", extensionInfo.TransientLabels.OfType<AutoIncludedLabel>().Select(t => t.WatchedFolder));
        }

        /// <summary>
        /// An IsExpanded change copies only that flag and returns early. Any other property name,
        /// including null or empty, triggers the full UpdateProperties refresh.
        /// </summary>
        private void ExtensionInfoOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var extensionInfo = (ExtensionInfo) sender;
            Execute.OnUIThread(() =>
            {
                if (e.PropertyName == "IsExpanded")
                {
                    IsExpanded = extensionInfo.IsExpanded;
                    return;
                }
                UpdateProperties(extensionInfo);
            });
        }


        /// <summary>
        /// Order matters: the flags are copied first, then UpdateModState reads them,
        /// UpdateProgressStatus reads the resulting ModStatus, and UpdatePreviewImage reads the
        /// ExtensionSource set just before it.
        /// </summary>
        private void UpdateProperties(ExtensionInfo extensionInfo)
        {
            DisplayName = extensionInfo.DisplayName;
            IsAutomaticUpdateEnabled = extensionInfo.IsAutomaticUpdateEnabled;
            IsReady = extensionInfo.IsReady;
            IsFresh = extensionInfo.IsFresh;
            WasUpdated = extensionInfo.WasUpdated;
            IsUpdateAvailable = extensionInfo.IsUpdateAvailable;
            // Blank or whitespace-only authors are shown as the localized unknown-author text.
            Author = string.IsNullOrWhiteSpace(extensionInfo.Author) ? Strings.ExtensionDetail_Author_Unknown : extensionInfo.Author;
            // The stored date is converted to local time for display; null stays null.
            LastUpdateDate = extensionInfo.LastUpdateDate != null ? extensionInfo.LastUpdateDate.Value.ToLocalTime() : (DateTime?) null;
            CanUnsubscribe = extensionInfo.CanBeRemoved;
            CanChangeAutomaticUpdateSettings = extensionInfo.CanBeAutoupdated;
            CanRepair = extensionInfo.CanBeRepaired;
            Url = extensionInfo.Url;
            IsBusy = extensionInfo.IsBusy;
            // Goes through the CorruptionReason setter, which also updates IsCorrupted before
            // UpdateModState runs.
            CorruptionReason = GetModCorruptionReasonString(extensionInfo.ModCheckResult);
            IsInstalled = extensionInfo.IsInstalled;
            IsQueuedForProcessing = extensionInfo.IsQueuedForProcessing;
            ExtensionSignatureStatus = extensionInfo.ExtensionSignatureStatus;

            UpdateBitnessInfo(extensionInfo);
            UpdateLabels(extensionInfo);
            UpdateDependencyInfo(extensionInfo);
            UpdateModState();
            UpdateProgressStatus(extensionInfo);
            SetExtensionSource(extensionInfo);
            UpdatePreviewImage(extensionInfo);

            // Asks WPF to re-evaluate every command's can-execute, for example Repair after IsBusy
            // or CanRepair changed.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// The parent's fraction is scaled to percent. Example: 0.35 gives 35 and a determinate
        /// bar; 0 or 1 gives an indeterminate bar while busy. NaN also counts as indeterminate,
        /// because both comparisons are false.
        /// </summary>
        private void UpdateProgressStatus(ExtensionInfo extensionInfo)
        {
            Progress = _parent.GetDownloadProgress(extensionInfo) * 100 /*[%]*/;
            IsProgressVisible = ModStatus == ModStatus.Busy;
            IsProgressIndeterminate = ModStatus == ModStatus.Busy && (!(Progress > 0) || !(Progress < 100));
        }

        /// <summary>
        /// Example: done 50 of total 200 gives 25. A total of 0 gives 0 instead of dividing.
        /// ModStatus is not recomputed, so visibility follows the status last set by
        /// UpdateModState.
        /// </summary>
        public void UpdateProgress(ulong done, ulong total)
        {
            if (total <= 0)
            {
                Progress = 0;
            }
            else
            {
                Progress = 100 * ((double) done / total) /*[%]*/;
            }
            IsProgressVisible = ModStatus == ModStatus.Busy;
            IsProgressIndeterminate = ModStatus == ModStatus.Busy && (!(Progress > 0) || !(Progress < 100));
        }

        /// <summary>
        /// Maps the record's Tag to a source. A Steam workshop record must carry a
        /// SteamStorageInfo, otherwise the cast throws InvalidCastException; its IsUgcContent flag
        /// chooses SteamUGC or Steam.
        /// </summary>
        private void SetExtensionSource(ExtensionInfo extensionInfo)
        {
            switch (extensionInfo.Tag)
            {
                case Launcher.Extensions.Models.LauncherAddonTag.SteamWorkshop:
                    var steam = (SteamStorageInfo) extensionInfo.StorageInfo;
                    ExtensionSource = steam.IsUgcContent ? ExtensionSource.SteamUGC : ExtensionSource.Steam;
                    return;

                // Local, and the other listed tag value, both map to ExtensionSource.Local; any
                // other tag becomes Unknown.
                case Launcher.Extensions.Models.LauncherAddonTag.Local:
                case 3:
                    ExtensionSource = ExtensionSource.Local;
                    return;

                default:
                    ExtensionSource = ExtensionSource.Unknown;
                    return;
            }
        }

        /// <summary>
        /// A ModCorruptedResult becomes Corrupted, with display text and description from the
        /// helper; ModOkResult becomes Ok; anything else, including null, becomes Unknown.
        /// </summary>
        private ModCorruptionViewModel GetModCorruptionReasonString(IModIntegrityCheckerResult modCheckResult)
        {
            var modCorruptedResult = modCheckResult as ModCorruptedResult;
            if (modCorruptedResult != null)
            {
                var parsers = ModCorruptionViewHelper.ConvertModCorruptionToDisplayString(modCorruptedResult);
                return new ModCorruptionViewModel(ModCorruptionViewModelStatus.Corrupted, parsers.Item1, parsers.Item2);
            }
            return modCheckResult is ModOkResult ? ModCorruptionViewModel.Ok() : ModCorruptionViewModel.Unknown();
        }

        /// <summary>
        /// Non-local mods use the record's own preview, or else a lazy wrapper around the shared
        /// workshop placeholder. Local mods get a lazy that looks for a thumbnail file, with the
        /// local placeholder passed as the alternative. PreviewImage has no setter, so the change
        /// is announced by hand.
        /// </summary>
        private void UpdatePreviewImage(ExtensionInfo extensionInfo)
        {
            _previewImage = null;
            _previewImage = ExtensionSource != ExtensionSource.Local
                                ? extensionInfo.PreviewImage ?? new Lazy<ImageSource>(() => WorkshopModPlaceholderThumbnail.Value)
                                : new Lazy<ImageSource>(() => Mon.EvaluateIgnoreDefault(() => FindAndLoadLocalModThumbnail(extensionInfo), LocalModPlaceholderThumnail.Value));
            NotifyPropertyChanged("PreviewImage");
        }

        /// <summary>
        /// Only a record whose file system object is an existing directory is searched; a file or a
        /// missing folder returns null.
        /// </summary>
        private static ImageSource FindAndLoadLocalModThumbnail(ExtensionInfo extensionInfo)
        {
            var directoryInfo = extensionInfo.FileSystemObject as DirectoryInfo;
            if (directoryInfo != null)
            {
                var directory = directoryInfo;
                if (directory.Exists)
                {
                    // Looks for thumbnail.jpg, then thumbnail.png, then thumbnail.bmp; the first
                    // one that exists is loaded.
                    string path = FindFile(directory.FullName, "thumbnail", new string[] {"jpg", "png", "bmp"});
                    if (path != null)
                    {
                        return BitmapImageHelper.CreateImageSourceFromUri(path);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns path to first existing file. 
        /// </summary>
        private static string FindFile(string directoryPath, string fileNameWithoutExtension, string[] extensions)
        {
            // Returns null when no candidate exists.
            return extensions.Select(extension => Path.Combine(directoryPath, fileNameWithoutExtension + "." + extension)).FirstOrDefault(File.Exists);
        }

        /// <summary>
        /// Steam identifiers open in the Steam client when the user setting asks for it; otherwise
        /// a non-blank Url opens in the browser. The command is enabled only when Url is non-blank,
        /// even for the Steam-client path.
        /// </summary>
        private void OpenWebpageHandler()
        {
            if (ExtensionInfo.Identifier is SteamAddonIdentifier && Settings.Default.UseSteamClientInsteadOfBrowser)
            {
                ProtocolCommands.OpenWorkshopItemPage(((SteamAddonIdentifier) ExtensionInfo.Identifier).PublishId);
                return;
            }
            if (!string.IsNullOrWhiteSpace(Url))
            {
                BrowserUtils.TryOpenUrl(Url);
            }
        }

        private bool OpenWebPageHandlerCanOpen()
        {
            return !string.IsNullOrWhiteSpace(Url);
        }

        /// <summary>
        /// Opens Explorer with the mod's own file or folder selected. The mod's path and its parent
        /// directory must exist. Content in the workshop cache, or Steam UGC content, needs a Yes
        /// answer first.
        /// </summary>
        private void OpenFolderImpl()
        {
            var sourcePath = ExtensionInfo.FileSystemObject != null ? ExtensionInfo.FileSystemObject.FullName : null;
            if (string.IsNullOrWhiteSpace(sourcePath))
            {
                MessageBox.Show(Strings.Addons_Message_UnableToOpenAddonFolder);
                return;
            }
            // The parent directory is checked because Explorer is asked to select the item inside
            // it.
            string sourceFolder = Path.GetDirectoryName(sourcePath);

            if (sourceFolder == null || !Directory.Exists(sourceFolder))
            {
                MessageBox.Show(Strings.Addons_Message_UnableToOpenAddonFolder);
                return;
            }

            var isUgcContent = ExtensionInfo.StorageInfo as SteamStorageInfo;

            if (WorkshopCacheHelper.IsPathInWorkshopCache(sourcePath) ||
                (isUgcContent != null && isUgcContent.IsUgcContent))
            {
                var result = ModernMessageBox.Show(MessageBoxTemplates.OpenSteamCacheFolderOath);
                if (result != MessageBoxResult.Yes)
                {
                    return;
                }
            }
            // The path is quoted so paths with spaces stay one argument to "/select,".
            Process.Start(new ProcessStartInfo { FileName = "explorer", Arguments = string.Format("/e, /select, \"{0}\"", sourcePath) });
        }

        /// <summary>
        /// Enabled only when the mod's path is an existing directory, so a mod stored as a single
        /// file disables the command.
        /// </summary>
        private bool OpenFolderCanExecute()
        {
            if (ExtensionInfo.FileSystemObject == null)
            {
                return false;
            }
            string path = ExtensionInfo.FileSystemObject.FullName;
            return !string.IsNullOrWhiteSpace(path) && Directory.Exists(path);
        }

        /// <summary>
        /// First warns when other known mods depend on this one. It then branches by source: local
        /// mods go through a delete dialog, Steam mods are unsubscribed while online, and Unknown
        /// sources do nothing further.
        /// </summary>
        private void UnsubscribeImpl()
        {
            ExtensionInfo addon = ExtensionInfo;

            var dependenciesKnown = _dependencyManager.GetKnownDependies(addon).ToList();
            if (dependenciesKnown.Count > 0)
            {
                var result = ModernMessageBox.Show(MessageBoxTemplates.UnsubscribeHasKnownDependencies,
                    string.Join(Environment.NewLine, dependenciesKnown.Select(t => "- " + t.DisplayName)));
                // Only an explicit No cancels; any other answer from the warning continues.
                if (result == MessageBoxResult.No)
                {
                    return;
                }
            }

            if (ExtensionSource == ExtensionSource.Local)
            {
                // The dialog offers three outcomes; Cancel falls through both checks and nothing
                // happens.
                var deleteAddonResult = new DeleteLocalAddonMessageBox {Extension = this, Owner = null}.ShowModal();
                Debug.Assert(deleteAddonResult == DeleteLocalAddonResult.Remove || deleteAddonResult == DeleteLocalAddonResult.Cancel || deleteAddonResult == DeleteLocalAddonResult.RemoveAndDeleteFile);
                if (deleteAddonResult == DeleteLocalAddonResult.Remove)
                {
                    // DeleteAddon removes the mod from the launcher only; its files stay on disk.
                    _parent.ExtensionManager.DeleteAddon(addon, true);
                    return;
                }
                if (deleteAddonResult == DeleteLocalAddonResult.RemoveAndDeleteFile)
                {
                    // Deleting files needs a second Yes. The mod is removed from the launcher
                    // before its files are deleted from disk.
                    var result = ModernMessageBox.Show(MessageBoxTemplates.DeleteAddonFromDrive, this.DisplayName);
                    if (result != MessageBoxResult.Yes)
                    {
                        return;
                    }
                    _parent.ExtensionManager.DeleteAddon(addon, true);
                    CommonExtensionUtils.DeleteFromFileSystem(addon);
                    return;
                }
            }
            else if (ExtensionSource == ExtensionSource.Steam || ExtensionSource == ExtensionSource.SteamUGC)
            {
                Logger.DebugFormat("Unsubscribe. [addon]={0}", addon);
                // Unsubscribing needs Steam to be online; offline, the user only sees a message
                // and nothing changes.
                if (_parent.SteamFacade.GetSteamIsOnline())
                {
                    var result = ModernMessageBox.Show(MessageBoxTemplates.Unsubscribe, addon.DisplayName);
                    if (result != MessageBoxResult.Yes)
                    {
                        return;
                    }
                    _parent.ExtensionManager.RemoveAddon(addon);
                }
                else
                {
                    ModernMessageBox.Show(MessageBoxTemplates.OfflineModeUnsubscribe);
                }
            }
        }

        /// <summary>
        /// Logs and delegates to the extension manager. RepairHandlerCanExecute keeps it disabled
        /// while busy or when the record cannot be repaired.
        /// </summary>
        private void RepairHandler()
        {
            Logger.InfoFormat("Repair addon: {0}", ExtensionInfo);
            _parent.ExtensionManager.RepairAddon(ExtensionInfo);
        }

        private bool RepairHandlerCanExecute()
        {
            return !IsBusy && CanRepair;
        }

        /// <summary>
        /// Async command handler. The dependency view model is disposed in finally whether the
        /// dialog closes normally or throws; the dialog gets a callback that forces its items to
        /// reload.
        /// </summary>
        private async void ShowDependenciesHandler()
        {
            DependencyListDetailViewModel vm = null;
            try
            {
                vm = new DependencyListDetailViewModel(ExtensionInfo, _parent.SteamFacade, _parent.ExtensionManager, this._loadManager);
                var view = new DependencyListDetailWindow(vm);
                await _parent.DialogService.ShowDialog(view, async () => await vm.ForceReloadItems());
            }
            finally
            {
                if (vm != null)
                {
                    vm.Dispose();
                }
            }
        }


        /// <summary>
        /// The dependency window is offered only for mods with Steam identifiers.
        /// </summary>
        private bool ShowDependenciesHandlerCanExecute()
        {
            return ExtensionInfo.Identifier is SteamAddonIdentifier;
        }
    }
}
