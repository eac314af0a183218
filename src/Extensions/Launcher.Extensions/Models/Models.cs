/*
 * Holds the shared observable state of an extension: its identity, hash, install and update flags,
 * dependencies, labels, files and native libraries. Most setters raise change notifications
 * through SetValue. Busy state comes from a set of command tokens changed under one lock, while
 * labels change under a second lock that raises LabelsChanged. Equality and hashing depend only on
 * Identifier. CopyFrom overwrites this instance's state from another instance, and NormalizedNames
 * caches names that the DisplayName and FileSystemObject setters invalidate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Media;
using SharedResources;
using Utils;
using Utils.Collections;
using Utils.Collections.Concurrent;
using Utils.GameData;
using Launcher.ViewModels.Servers;
using log4net;

namespace Launcher.Extensions.Models {
    /// <summary>
    /// Two instances are equal when their Identifiers are equal by object.Equals, so two instances
    /// with null identifiers compare equal. A null identifier hashes to 0.
    /// </summary>
    [DataContract]
    public abstract class ExtensionInfo : ObservableObject, IEquatable<ExtensionInfo> {
        /// <summary>
        /// Logs the full token list every time a token is added or removed.
        /// </summary>
        static readonly ILog BusyLogger = LogManager.GetLogger("Busy");
        readonly DependencySet _dependencySet;
        readonly UniqueObservableCollection<ExtensionLabel> _transientLabels;
        string _author;
        bool _canBeAutoupdated;
        bool _canBeRemoved;
        bool _canBeRepaired;
        /// <summary>
        /// Raw dependency ids stored by SetDependencies. It stays null until the first call, and
        /// DependencyCount reports null as 0.
        /// </summary>
        ISet<ulong> _dependencies;
        ISet<DependecyInfo> _dependencyDefinitions;
        string _displayName;
        string _modMetadataName;
        ExtensionSignatureStatus _extensionSignatureStatus;
        FileSystemInfo _fileSystemObject;
        ulong _fileSystemSpaceRequired;
        byte[] _hash;
        DateTime? _hashFresh;
        bool _isAutomaticUpdateEnabled;
        bool _isBusy;
        bool _isExpanded;
        bool _isFileSystemObjectRequired;
        bool _isInstalled;
        bool _isQueuedForProcessing;
        bool _isReady;
        bool _isUpdateAvailable;
        DateTime? _lastUpdateDate;
        IModIntegrityCheckerResult _modCheckResult;
        Lazy<ImageSource> _previewImage;
        /// <summary>
        /// Cache for ShortHash. The Hash setter clears it.
        /// </summary>
        uint? _shortHash;
        object _storageInfo;
        int _tag;
        string _url;
        bool _wasUpdated;

        public event EventHandler DependenciesHasChanged;
        public event EventHandler LabelsChanged;

        /// <summary>
        /// null if hash calculation was skipped
        /// </summary>
        public byte[] Hash {
            get { return _hash; }
            set {
                SetValue(ref _hash, value);
                // Cleared after the new hash is stored, so the next ShortHash read recomputes from
                // the new value.
                _shortHash = null;
            }
        }

        public uint ShortHash {
            get {
                if (_shortHash == null)
                    _shortHash = _hash == null ? 0 : BitConverter.ToUInt32(_hash.Reverse().ToArray(), 0);
                return _shortHash.Value;
            }
        }

        public DateTime? HashFresh {
            get { return _hashFresh; }
            set { SetValue(ref _hashFresh, value); }
        }

        /// <summary>
        /// This is a plain auto property, so changing the identifier raises no property change.
        /// </summary>
        public virtual IAddonIdentifier Identifier { get; set; }

        public bool IsAutomaticUpdateEnabled {
            get { return _isAutomaticUpdateEnabled; }
            set { SetValue(ref _isAutomaticUpdateEnabled, value); }
        }

        public virtual IModIntegrityCheckerResult ModCheckResult {
            get { return _modCheckResult; }
            set { SetValue(ref _modCheckResult, value); }
        }

        public IEnumerable<DependecyInfo> DependencyDefinitions {
            // Returns the live set. SetDependencies swaps in a new set instance, while CopyFrom
            // clears and refills the existing one.
            get { return _dependencyDefinitions; }
        }

        public int DependencyCount {
            get { return _dependencies == null ? 0 : _dependencies.Count; }
        }

        /// <summary>
        /// CanBeAutoupdated and CanBeRemoved start true. Every collection is created here, so none
        /// is null, but the dependency id set stays null until SetDependencies runs.
        /// </summary>
        protected ExtensionInfo() {
            CanBeAutoupdated = true;
            CanBeRemoved = true;
            _dependencyDefinitions = new HashSet<DependecyInfo>();
            CommandTokens = new HashSet<CommandToken>();
            _transientLabels = new UniqueObservableCollection<ExtensionLabel>();
            _dependencySet = new DependencySet(this);

            Files = new ConcurrentSet<PboMetaData>();
            ExtensionLibraries = new ConcurrentSet<ExtensionLibrary>();
        }

        readonly object _busyLock = new object();

        /// <summary>
        /// CommandTokens is a HashSet, so adding a token equal to one already held keeps a single
        /// entry, and a single RemoveToken then drops it.
        /// </summary>
        public void AddToken(CommandToken t) {
            lock (_busyLock) {
                CommandTokens.Add(t);
                BusyLogger.DebugFormat("{0}, tokens:{1}",
                                       Identifier,
                                       string.Join(";", CommandTokens.Select(xx => xx.Id)));
                IsBusy = true;
            }
        }

        public void RemoveToken(CommandToken t) {
            lock (_busyLock) {
                CommandTokens.Remove(t);
                BusyLogger.DebugFormat("{0}, tokens:{1}",
                                       Identifier,
                                       string.Join(";", CommandTokens.Select(xx => xx.Id)));
                // Busy stays true while any token remains. Example: add two tokens and remove one,
                // and the extension is still busy.
                IsBusy = CommandTokens.Count > 0;
            }
        }

        readonly object _labelsLock = new object();

        /// <summary>
        /// Raises LabelsChanged on every call, whether or not the collection changed. Handlers run
        /// while _labelsLock is held.
        /// </summary>
        public void AddLabel(ExtensionLabel label) {
            lock (_labelsLock) {
                TransientLabels.Add(label);
                OnLabelsChanged();
            }
        }

        public void RemoveLabel(ExtensionLabel label) {
            lock (_labelsLock) {
                TransientLabels.Remove(label);
                OnLabelsChanged();
            }
        }

        public ICollection<ExtensionLibrary> ExtensionLibraries { get; private set; }

        /// <summary>
        /// Copies most state from arg2. Identifier, Tag, IsExpanded, IsFresh, the dependency id
        /// set, ExtensionLibraries and the ContainsExtensions flags are left as they are.
        /// </summary>
        public void CopyFrom(ExtensionInfo arg2) {
            // Returning early when both are the same instance stops the Clear calls below from
            // emptying the source before it is read.
            if (ReferenceEquals(this, arg2))
                return;
            DisplayName = arg2.DisplayName;
            Url = arg2.Url;
            // Copied directly instead of being recomputed from tokens. The token set is replaced
            // further down.
            IsBusy = arg2.IsBusy;
            CanBeAutoupdated = arg2.CanBeAutoupdated;
            CanBeRemoved = arg2.CanBeRemoved;
            CanBeRepaired = arg2.CanBeRepaired;
            PreviewImage = arg2.PreviewImage;
            IsAutomaticUpdateEnabled = arg2.IsAutomaticUpdateEnabled;
            IsUpdateAvailable = arg2.IsUpdateAvailable;
            WasUpdated = arg2.WasUpdated;
            IsReady = arg2.IsReady;
            LastUpdateDate = arg2.LastUpdateDate;
            FileSystemObject = arg2.FileSystemObject;
            FileSystemSpaceRequired = arg2.FileSystemSpaceRequired;
            IsFileSystemObjectRequired = arg2.IsFileSystemObjectRequired;
            StorageInfo = arg2.StorageInfo;
            Author = arg2.Author;
            IsInstalled = arg2.IsInstalled;
            IsQueuedForProcessing = arg2.IsQueuedForProcessing;
            ExtensionSignatureStatus = arg2.ExtensionSignatureStatus;
            ModCheckResult = arg2.ModCheckResult;

            // Only the definitions are copied, so DependencyCount still reflects this instance's
            // last SetDependencies call.
            _dependencyDefinitions.Clear();
            foreach (var dependency in arg2.DependencyDefinitions)
                _dependencyDefinitions.Add(dependency);

            // A fresh set is built from arg2's tokens, so later token changes on either instance
            // do not affect the other.
            CommandTokens = new HashSet<CommandToken>(arg2.CommandTokens);

            _transientLabels.Clear();
            foreach (var label in arg2._transientLabels)
                _transientLabels.Add(label);

            Files.Clear();
            foreach (var file in arg2.Files)
                Files.Add(file);
            HashFresh = arg2.HashFresh;
            // Assigning through the setter also clears the cached ShortHash.
            Hash = arg2.Hash;
            ModMetadataName = arg2.ModMetadataName;
        }

        protected virtual void OnLabelsChanged() {
            // Copying the handler to a local first prevents a null call if the last subscriber
            // detaches between the check and the invocation.
            EventHandler handler = LabelsChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns false with no notification when the ids match the current set, ignoring order
        /// and duplicates. Example: current {1,2} and input [2,1,1] counts as no change. Otherwise
        /// it replaces the id set, wraps each id as a SteamDependencyInfo, notifies both properties
        /// and raises DependenciesHasChanged.
        /// </summary>
        public bool SetDependencies([NotNull] ICollection<ulong> childrenIds) {
            if (childrenIds == null)
                throw new ArgumentNullException("childrenIds");

            // On the first call the set is null, so even an empty input is stored and notified.
            if (_dependencies != null && _dependencies.SetEquals(childrenIds))
                return false;

            _dependencies = new HashSet<ulong>(childrenIds);
            _dependencyDefinitions = new HashSet<DependecyInfo>(_dependencies.Select(d=>new SteamDependencyInfo(d)));
            NotifyPropertyChanged("DependencyDefinitions");
            NotifyPropertyChanged("DependencyCount");
            DependenciesHasChanged.Raise(this, EventArgs.Empty);
            return true;
        }

        public bool Equals(ExtensionInfo other) {
            return Equals(other.Identifier, Identifier);
        }

        public override int GetHashCode() {
            return Identifier == null ? 0 : Identifier.GetHashCode();
        }

        public virtual string DisplayName {
            get { return _displayName; }
            set {
                SetValue(ref _displayName, value);
                // A new display name can change the normalized names, so the cache is dropped.
                ResetNormalizedNames();
            }
        }

        [DataMember]
        public virtual bool IsUpdateAvailable {
            get { return _isUpdateAvailable; }
            set { SetValue(ref _isUpdateAvailable, value); }
        }

        public Lazy<ImageSource> PreviewImage {
            get { return _previewImage; }
            set { SetValue(ref _previewImage, value); }
        }

        [DataMember]
        public virtual ulong FileSystemSpaceRequired {
            get { return _fileSystemSpaceRequired; }
            set { SetValue(ref _fileSystemSpaceRequired, value); }
        }

        public virtual FileSystemInfo FileSystemObject {
            get { return _fileSystemObject; }
            private set {
                SetValue(ref _fileSystemObject, value);
                ResetNormalizedNames();
            }
        }

        public virtual void SetFileSystemObject(string path) {
            // Any non-null path, file or folder, is wrapped as a DirectoryInfo, and null clears
            // the object. The setter also drops the normalized-name cache.
            FileSystemObject = path == null ? null : new DirectoryInfo(path);
        }

        public virtual bool IsFileSystemObjectRequired {
            get { return _isFileSystemObjectRequired; }
            set { SetValue(ref _isFileSystemObjectRequired, value); }
        }

        public bool IsExpanded {
            get { return _isExpanded; }
            set { SetValue(ref _isExpanded, value); }
        }

        public string Author {
            get { return _author; }
            set { SetValue(ref _author, value); }
        }

        public DateTime? LastUpdateDate {
            get { return _lastUpdateDate; }
            set { SetValue(ref _lastUpdateDate, value); }
        }

        public bool CanBeAutoupdated {
            get { return _canBeAutoupdated; }
            set { SetValue(ref _canBeAutoupdated, value); }
        }

        public bool CanBeRemoved {
            get { return _canBeRemoved; }
            set { SetValue(ref _canBeRemoved, value); }
        }

        public bool CanBeRepaired {
            get { return _canBeRepaired; }
            set { SetValue(ref _canBeRepaired, value); }
        }

        public string Url {
            get { return _url; }
            set { SetValue(ref _url, value); }
        }

        public virtual object StorageInfo {
            get { return _storageInfo; }
            set { SetValue(ref _storageInfo, value); }
        }

        public virtual string LocalName {
            get {
                // Returns the last path segment of the file system object, or the empty string
                // when no object is set.
                if (FileSystemObject == null)
                    return String.Empty;
                return FileSystemObject.Name;
            }
        }

        NormalizedModName[] _normalizedNames;

        protected virtual void ResetNormalizedNames() {
            _normalizedNames = null;
        }

        /// <summary>
        /// Builds the array lazily from up to three names, DisplayName, LocalName and
        /// ModMetadataName, skipping blank ones. The set collapses names that normalize alike, so a
        /// display name and a folder name with the same normalized form give one entry. Array order
        /// follows the HashSet and is not defined. The cache stays until ResetNormalizedNames runs.
        /// </summary>
        public virtual NormalizedModName[] NormalizedNames {
            get {
                if (_normalizedNames == null) {
                    var mod = new ModNameNormalizer();

                    var names = new HashSet<NormalizedModName>();

                    if (!String.IsNullOrWhiteSpace(DisplayName))
                        names.Add(mod.Normalize(DisplayName));

                    if (!String.IsNullOrWhiteSpace(LocalName))
                        names.Add(mod.Normalize(LocalName));

                    if (!String.IsNullOrWhiteSpace(ModMetadataName))
                        names.Add(mod.Normalize(ModMetadataName));

                    _normalizedNames = names.ToArray();
                }

                return _normalizedNames;
            }
        }

        public virtual int Tag {
            get { return _tag; }
            set { SetValue(ref _tag, value); }
        }

        [DataMember]
        public virtual bool IsQueuedForProcessing {
            get { return _isQueuedForProcessing; }
            set { SetValue(ref _isQueuedForProcessing, value); }
        }

        [DataMember]
        public virtual bool IsInstalled {
            get { return _isInstalled; }
            set { SetValue(ref _isInstalled, value); }
        }

        public virtual bool WasUpdated {
            get { return _wasUpdated; }
            set { SetValue(ref _wasUpdated, value); }
        }

        public virtual ExtensionSignatureStatus ExtensionSignatureStatus {
            get { return _extensionSignatureStatus; }
            set { SetValue(ref _extensionSignatureStatus, value); }
        }

        public ConcurrentSet<PboMetaData> Files { get; private set; }

        /// <summary>
        /// A plain auto property, so changes raise no notification.
        /// </summary>
        public bool IsFresh { get; set; }

        public bool IsBusy {
            get { return _isBusy; }
            // Private setter: only the token methods and CopyFrom change busy state.
            private set { SetValue(ref _isBusy, value); }
        }

        public virtual bool IsReady {
            get { return _isReady; }
            set { SetValue(ref _isReady, value); }
        }

        public ISet<CommandToken> CommandTokens { get; private set; }

        public ICollection<ExtensionLabel> TransientLabels {
            get { return _transientLabels; }
        }

        public string ModMetadataName {
            get { return _modMetadataName; }
            set { SetValue(ref _modMetadataName, value); }
        }

        public void AddExtensionLibrary(ExtensionLibrary library) {
        }

        public void RemoveExtensionLibrary(ExtensionLibrary library) {
        }

        /// <summary>
        /// Replaces the library list, then sets each ContainsExtensions flag true only when the
        /// list is non-empty and every library has that bitness. Example: libraries [32+64, 32
        /// only] give 32 true and 64 false.
        /// </summary>
        public void SetExtensionLibraries(IEnumerable<ExtensionLibrary> libraries) {
            bool all32 = false;
            bool all64 = false;
            bool anyCorrupted = false;

            ExtensionLibraries.Clear();

            foreach (ExtensionLibrary library in libraries) {
                ExtensionLibraries.Add(library);
            }
            // Seeding with Any() makes an empty list give false instead of a vacuous true.
            all32 = ExtensionLibraries.Any();
            all64 = ExtensionLibraries.Any();
            anyCorrupted = false;
            foreach (ExtensionLibrary current in ExtensionLibraries) {
                all32 &= current.Has32Bit;
                all64 &= current.Has64Bit;
                anyCorrupted |= current.IsCorrupted;
            }
            ContainsExtensions32 = all32;
            ContainsExtensions64 = all64;
        }

        bool _containsExtensions32;
        public bool ContainsExtensions32 {
            get { return _containsExtensions32; }
            set { SetValue(ref _containsExtensions32, value); }
        }

        bool _containsExtensions64;
        public bool ContainsExtensions64 {
            get { return _containsExtensions64; }
            set { SetValue(ref _containsExtensions64, value); }
        }
    }
}
