/*
 * Tracks locally installed mods from two sources, folders the user added by hand and folders found
 * by scanning watched root folders, and keeps one merged extension list. File system watchers
 * queue their root path for a rescan and start a one-second timer; when it fires, UpdateRawData
 * rebuilds the auto-detected descriptors and RefreshList rebuilds the list, raising ModInstalled
 * for new entries and ExtensionListChanged when the list differs. Scanning requests do nothing
 * until PreloadData has restored the saved directories and watchers and set IsPreloaded. SaveData
 * writes the same three lists that PreloadData reads back.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Timers;
using Launcher.Extensions.Models;
using Utils;
using Utils.Collections;
using Utils.GameData;
using Utils.IO;
using log4net;

namespace Launcher.Extensions
{
	public sealed class LocalExtensionStorage : ILocalExtensionStorage, IExtensionStorage, IAsyncPreloadable, ILocalExtensionStorageAutodetection
	{
		private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

		private static readonly string[] WatchedFilesExtensions = {".pbo", ".ebo"};

		private static readonly string[] WatchedFiles = {"meta.cpp", "mod.cpp"};

		/// <summary>
		/// Each entry is combined with the game folder to form an excluded path; the empty entry
		/// excludes the game folder itself, so mods found directly under it are not auto-included.
		/// </summary>
		private static readonly string[] IgnoredDayZSubfolders = {
			"", "Kart", "Curator", "Heli", "Mark", "Expansion", "Orange", "Argo"
			, "Jets", "Tank", "TacOps"
		};

		/// <summary>
		/// Any auto-detected mod path containing this text, in any letter case, is rejected by
		/// IsValidModFolder.
		/// </summary>
		private static readonly string WorkshopJunctionCache = "!Workshop";

		/// <summary>
		/// Root paths waiting for a rescan; filled by watcher events and AddWatcher, drained all at
		/// once by UpdateRawData, always under a lock on the list itself.
		/// </summary>
		private readonly List<string> _directoryRescanRequests = new List<string>();

		private readonly IList<ExtensionInfo> _extensions = new List<ExtensionInfo>();

		private readonly string _dayzFolderPath;

		private readonly IModPropertyUpdater _modPropertyUpdater;
		private readonly IModDiscoveryStrategy _modDiscoveryStrategy;
		private readonly Timer _watcherUpdateTimer;

		private readonly PboRegistry _pboRegistry;
		private readonly BisignRegistry _bisignRegistry;
		private readonly ModSignatureCalculator _modSignatureCalculator;

		private readonly object _refreshLock = new object();
        private readonly object _rawUpdateLock = new object();

		/// <summary>
		/// Discovered descriptors per watched root, keyed case-insensitively by the root path;
		/// flattened into _rawModDescriptors after every rescan.
		/// </summary>
		private readonly IDictionary<string, ICollection<CustomModDescriptor>> _tempDescriptors =
			new ConcurrentDictionary<string, ICollection<CustomModDescriptor>>(StringComparer.InvariantCultureIgnoreCase);

		private readonly ObservableCollection<FileSystemWatcher> _watchers = new ObservableCollection<FileSystemWatcher>();
		private readonly NotifyingReadOnlyObservableCollection<FileSystemWatcher> _watchersReadonly;

		/// <summary>
		/// False until the first refresh finishes, which forces that first refresh to publish its
		/// result even if the list looks unchanged.
		/// </summary>
		private bool _isFresh;
		private bool _isRefreshRunning;
		private bool _refreshRequested;

		private volatile bool _isShuttingDown;

		private string[] _excludedFolderPaths = new string[0];
		private bool _isNotificationEnabled = true;
		private ICollection<CustomModDescriptor> _rawModDescriptors = new List<CustomModDescriptor>();

		public event EventHandler<ModSynchronizedArgs> ModSynchronized;

		public event EventHandler<ModSynchronizedArgs> ModInstalled;

		public event EventHandler ExtensionListChanged;

		public bool CanRepairExtension { get { return false; } }

		public bool CanRemoveExtension { get { return true; } }

		public IExtensionManager Owner { get; set; }

		[NotNull]
		public ISet<DirectoryInfo> Directories { get; private set; }

		[NotNull]
		public IEnumerable<ExtensionInfo> Extensions { get { return _extensions; } }

		public bool IsDayZRunning { private get; set; }

		public NotifyingReadOnlyObservableCollection<FileSystemWatcher> Watchers { get { return _watchersReadonly; } }

		public LocalExtensionStorage([NotNull] string customAddonsRootPath, [NotNull] string dayzFolderPath,
			[NotNull] IModPropertyUpdater modPropertyUpdater, [NotNull] PboRegistry pboRegistry,
			[NotNull] BisignRegistry bisignRegistry)
		{
			if (customAddonsRootPath == null) { throw new ArgumentNullException("customAddonsRootPath"); }
			if (dayzFolderPath == null) { throw new ArgumentNullException("dayzFolderPath"); }
			if (modPropertyUpdater == null) { throw new ArgumentNullException("modPropertyUpdater"); }
			if (pboRegistry == null) { throw new ArgumentNullException("pboRegistry"); }
			if (bisignRegistry == null) { throw new ArgumentNullException("bisignRegistry"); }

			// AutoReset is off, so a burst of change events yields one elapse; every root queued
			// before it fires is handled by that single rescan.
			_watcherUpdateTimer = new Timer(1000) { AutoReset = false };
			_watcherUpdateTimer.Elapsed += WatcherUpdateTimerOnElapsed;

			_dayzFolderPath = dayzFolderPath;
			_modPropertyUpdater = modPropertyUpdater;
			Directories = new HashSet<DirectoryInfo>();
			_pboRegistry = pboRegistry;
			_bisignRegistry = bisignRegistry;
			_modSignatureCalculator = new ModSignatureCalculator(pboRegistry, bisignRegistry);
			_watchersReadonly = new NotifyingReadOnlyObservableCollection<FileSystemWatcher>(_watchers);

			// Scans the game folder itself, using it as both search root and game folder.
			_modDiscoveryStrategy = new DefaultModDiscoveryStrategy(new DirectoryInfo(dayzFolderPath),
				new DirectoryInfo(dayzFolderPath));

			UpdateExcludedFiles(new string[0]);
		}

		private void WatcherUpdateTimerOnElapsed(object sender, ElapsedEventArgs e)
		{
			RequestExtensionListUpdate(); // Rescans the folders that signaled a change
		}

		public void AddWatcher([NotNull] string path)
		{
			if (path == null) { throw new ArgumentNullException("path"); }
			// Paths are compared after NormalizePath, so the same folder written differently is
			// not watched twice.
			if (ListWatcherPaths().Any(t => t.FullName.NormalizePath() == path.NormalizePath())) { return; }

			var watcher = new FileSystemWatcher(path)
			{
				EnableRaisingEvents = true,
				IncludeSubdirectories = true,
				Filter = "*"
			};

			// Drops last-access notifications so that merely reading mod files does not trigger
			// rescans.
			watcher.NotifyFilter = watcher.NotifyFilter & ~NotifyFilters.LastAccess;
			watcher.Created += HandleWatchedFilesChanged;
            watcher.Deleted += HandleWatchedFilesChanged;
			watcher.Changed += HandleWatchedFilesChanged;
			watcher.Renamed += HandleWatchedFilesChanged;

			_watchers.Add(watcher);
			lock (_directoryRescanRequests)
			{
				_directoryRescanRequests.Add(path);
			}

			// Before preload this request is ignored, but the queued path stays and is scanned by
			// the forced update in PreloadData.
			RequestExtensionListUpdate();
		}

		public void RemoveWatcher([NotNull] string path)
		{
			if (path == null) { throw new ArgumentNullException("path"); }
			foreach (var watcher in _watchers.Where(t => path.NormalizePath() == t.Path.NormalizePath()).ToList())
			{
				watcher.EnableRaisingEvents = false;
				// Dropping this root's descriptors is enough: the following update rebuilds
				// _rawModDescriptors from the remaining roots even when nothing is queued.
				_tempDescriptors.Remove(path);
				_watchers.Remove(watcher);
			}

			RequestExtensionListUpdate();
		}
		
		public IEnumerable<DirectoryInfo> ListWatcherPaths()
		{
			return _watchers.Select(t => new DirectoryInfo(t.Path));
		}

		/// <summary>
		/// Rescans every queued root with its own discovery strategy, replacing that root's
		/// descriptors, then rebuilds the flat raw list; errors are logged and swallowed so a bad
		/// folder cannot stop the refresh that follows.
		/// </summary>
		private void UpdateRawData()
		{
			try
			{

			List<string> dirs;
			lock (_directoryRescanRequests)
			{
				// Copy and clear under the lock so events arriving during the slow scan are kept
				// for the next pass.
				dirs = _directoryRescanRequests.ToList();
				_directoryRescanRequests.Clear();
			}

			foreach (var dir in dirs)
			{
				var modDiscoveryStrategy = new DefaultModDiscoveryStrategy(new DirectoryInfo(dir), new DirectoryInfo(_dayzFolderPath));
				_tempDescriptors[dir] = modDiscoveryStrategy.FindMods().ToList();
			}

			lock (_rawUpdateLock)
            {
			    // Distinct collapses descriptors found under more than one watched root, as far as
			    // CustomModDescriptor equality treats them as equal.
			    _rawModDescriptors = _tempDescriptors.Values.SelectMany(t => t).Distinct().ToList();

				Logger.DebugFormat("Raw Mod Descriptors updated, listing ---------");
				foreach (var descriptor in _rawModDescriptors)
				{
					Logger.DebugFormat("Mod: {0}", descriptor.ModFolderPath);
				}
			}
			Logger.DebugFormat("End of listing -------------------------------");

			}
			catch(Exception ex)
			{
				Logger.Error(ex);
			}
		}

		public void RequestExtensionListUpdate()
		{
			RequestExtensionListUpdate(false);
		}

		private void RequestExtensionListUpdate(bool force)
		{
			// force lets PreloadData scan before IsPreloaded is set.
			if (IsPreloaded || force)
			{
				UpdateRawData();
				RefreshList();
			}
		}

		private void RefreshList()
		{
		    // Set before the running check so a refresh already in progress sees the request and
		    // loops once more.
		    _refreshRequested = true; // Update is enqueued

            // Impartial, and lock-free check - run if not running
			if (_isRefreshRunning) { return; }

			// Only one refresh operation may run concurrently
			lock (_refreshLock)
			{
				try
				{
					// Don't run if already running or not requested
					if (_isRefreshRunning || !_refreshRequested) { return; }

					_isRefreshRunning = true;

					// Each pass clears the request flag first; requests arriving mid-pass make the
					// loop repeat instead of starting a second refresh.
					while (_refreshRequested)
					{
						if (_isShuttingDown)
						{
							return;
						}

						_refreshRequested = false;
						_isRefreshRunning = true;

						// Check for changes
						var temp =
							new List<ExtensionInfo>();

					    // The query is lazy, so CreateFromDirectory runs only inside the foreach
					    // below and only for folders that exist at that moment.
					    var directories = Directories.Where(d => d.Exists) // Order is important! Make sure only existing dirs are queried.
						    .Select(
						        directoryInfo => new
						        {
						            DirectoryInfo = directoryInfo,
						            ModDescriptor = CreateFromDirectory(directoryInfo)
						        })
						    .Where(a => a.ModDescriptor != null) // Filter out failed entries
						    .Select(a => a.ModDescriptor);

						foreach (var customModDescriptor in directories)
						{

							if (_isShuttingDown)
							{
								return;
							}

							try
							{
								// Manually added folders go in first, so IsValidModFolder can
								// reject an auto-detected duplicate of the same folder.
								temp.Add(ExtensionFactory.CreateFromLocalModFolder(customModDescriptor));
							}
							catch (Exception ex)
							{
								// One file blows it, throw away the folder! Alternative is also throwing it away.
								Logger.Warn(ex);
							}
						}

						var temp2 = new HashSet<Tuple<ExtensionInfo, string>>();

						// Auto-detected mods are checked against temp, which at this point holds
						// only the manual folders.
						var valcheck = _rawModDescriptors
							.Where(
								customModDescriptor =>
									IsValidModFolder(customModDescriptor, customModDescriptor.ModFolderPath.NormalizePath(), temp));

						// Include valid auto-detected folders
						foreach (var customModDescriptor in valcheck)
						{
							if (_isShuttingDown)
							{
								return;
							}

							try
							{
								var extInfo = ExtensionFactory.CreateFromLocalModFolder(customModDescriptor);
								// Auto-detected entries cannot be removed by the user; the
								// searched root is kept in temp2 for the label added below.
								extInfo.CanBeRemoved = false;
							    temp.Add(extInfo);
								temp2.Add(Tuple.Create(extInfo, customModDescriptor.SearchedPath));
							}
							catch (Exception ex)
							{
								// One file blows it, throw away the folder! Alternative is also throwing it away.
								Logger.Warn(ex);
							}
						}

						foreach (var extinfo in temp)
						{
							if (_isShuttingDown)
							{
								return;
							}
							_modPropertyUpdater.UpdateProperties(extinfo);
						}

						// Shutting down at any check returns early and leaves _extensions as it
						// was.
						if (!_isFresh || !AreEquivalent(_extensions, temp))
						{
							// Only notify user if it is a "real" update
							if (_isShuttingDown)
							{
								return;
							}

						    // Only auto-detected extensions not already in the current list get an
						    // integrity check, an AutoIncludedLabel naming the root they were
						    // found under, and a signature recalculation.
						    var recalc = temp2.ToHashSet(t => t.Item1).Except(_extensions);
							foreach (var extensionInfo in recalc)
							{
							    var pathTuple = temp2.FirstOrDefault(t => t.Item1 == extensionInfo);

								CheckExtensionIntegrity(extensionInfo);

								extensionInfo.AddLabel(new AutoIncludedLabel((pathTuple != null ? pathTuple.Item2 : "")));
                                _modSignatureCalculator.RecalculateSignature(extensionInfo, false);
							}

							foreach (var newExts in temp.Except(_extensions).ToList())
							{
							    // ModInstalled fires for every new entry, manual or auto-detected,
							    // before the list is replaced.
							    ModInstalled.Raise(this, new ModSynchronizedArgs(newExts));
							}

							_extensions.SetRange(temp);

							OnAddonListChanged();
						}
						_isFresh = true;
					}
				}
				finally
				{
					_isRefreshRunning = false;
				}
			}
		}

		/// <summary>
		/// Rejects null descriptors, descriptors without an addon list, paths containing the
		/// workshop marker, excluded paths (compared case-insensitively) and folders already
		/// present among the manually added extensions.
		/// </summary>
		private bool IsValidModFolder(CustomModDescriptor customModDescriptor, string normalizedModPath, List<ExtensionInfo> temp)
		{
			if (customModDescriptor == null) { return false; }
			if (customModDescriptor.AddonFiles == null) { return false; }
			// Filter internal mods
			if (normalizedModPath.IndexOf(WorkshopJunctionCache, StringComparison.InvariantCultureIgnoreCase) != -1)
			{
				return false;
			}
			// External:
			if (_excludedFolderPaths.Contains(normalizedModPath, StringComparer.InvariantCultureIgnoreCase))
			{
				return false;
			}
			// User added folders:
			return temp.All(m => m.FileSystemObject.FullName.NormalizePath() != normalizedModPath);
		}

		private static CustomModDescriptor CreateFromDirectory(DirectoryInfo directoryInfo)
		{
			try
			{
				// The subfolder is matched case-insensitively, so addons or ADDONS also count.
				var addons = directoryInfo.GetDirectories().FirstOrDefault(d => "Addons".Equals(d.Name, StringComparison.InvariantCultureIgnoreCase));
				if (addons != null)
				{
					// The pattern matches the .pbo and .ebo archives the watcher also tracks.
					var files = addons.EnumerateFiles("*.?bo").ToList();
					if (files.Any())
					{
						return new CustomModDescriptor(directoryInfo.FullName, files.Select(t => t.FullName).ToList(), directoryInfo.FullName);
					}
				}
				// A folder without an Addons subfolder or without archives still yields a
				// descriptor, with an empty file list.
				return new CustomModDescriptor(directoryInfo.FullName, Enumerable.Empty<string>().ToList(), directoryInfo.FullName);
			}
			catch (Exception)
			{
				// Null marks an unreadable folder; RefreshList filters these out.
				return null;
			}
		}

		private static bool AreEquivalent(IList<ExtensionInfo> extensions, List<ExtensionInfo> temp)
		{
			// Different counts settle the answer without running the change detection.
			if (extensions.Count != temp.Count)
			{
				return false;
			}

			return
				!extensions.DetectChanges(temp, new ExtensionDataEqualityComparer(),
					new ExtensionIdentityComparer()).HasChanges;
		}

		private string[] GetExcludedInternalFolders()
		{
			return IgnoredDayZSubfolders.Select(path => Path.Combine(_dayzFolderPath, path)).ToArray();
		}

		public void UpdateExcludedFiles([NotNull] string[] excludedFolderPaths)
		{
			if (excludedFolderPaths == null) { throw new ArgumentNullException("excludedFolderPaths"); }
			// The new exclusion set: the internal game subfolders plus the caller's paths, with
			// blank entries dropped and all paths normalized.
			var difference =
				GetExcludedInternalFolders().Concat(excludedFolderPaths).ToList()
					.Where(t => !string.IsNullOrWhiteSpace(t))
					.Select(PathExtensions.NormalizePath)
					.ToArray();

			// Diffing
			var diff = (_excludedFolderPaths ?? Enumerable.Empty<string>()).Except(difference).Select(PathExtensions.NormalizePath).ToList();

			// Remove already exluded folder descriptors
			lock (_rawUpdateLock)
		   	{
		   	   foreach (var file1 in diff)
		   	   {
		   	       // A probe descriptor carrying only the path, used to find and remove matching
		   	       // descriptors in each root's list.
		   	       CustomModDescriptor descriptor = new CustomModDescriptor(file1, null, null);

				   foreach (var kp in _tempDescriptors)
				   {
				       if (kp.Value.Contains(descriptor)) 
						   kp.Value.Remove(descriptor);
				   }

		   	       // Raw descriptors for that path are dropped only when the folder no longer
		   	       // exists on disk.
		   	       var diff2 = _rawModDescriptors.Where(
		   	                d => d.ModFolderPath.NormalizePath() == file1.NormalizePath())
							.Where(d => !Directory.Exists(d.ModFolderPath)).ToList();

		   	       foreach (var d in diff2)
		   	           _rawModDescriptors.Remove(d);
		   	   }
		   	}

		    diff.Add(_dayzFolderPath);
			_excludedFolderPaths = difference.Select(PathExtensions.NormalizePath).ToArray();
			RefreshList();
		}

		private void OnAddonListChanged()
		{
			ExtensionListChanged.Raise(this, EventArgs.Empty);
		}

		private void HandleWatchedFilesChanged(object sender, FileSystemEventArgs e)
		{
		    var send = (FileSystemWatcher) sender;
		    Logger.DebugFormat("File system changed: {0} - {1}", e.ChangeType, e.FullPath);

			try
			{
			    // Existing files are ignored unless they are mod archives or meta.cpp or mod.cpp;
			    // deleted paths no longer exist, so deletions always pass and lead to a rescan.
			    if (File.Exists(e.FullPath) &&
			        !WatchedFilesExtensions.Any(t => e.FullPath.EndsWith(t, StringComparison.InvariantCultureIgnoreCase))
			        && !WatchedFiles.Any(t => Path.GetFileName(e.FullPath).Equals(t, StringComparison.InvariantCultureIgnoreCase)))
			    {
			        return;
			    }
			    // Directory Changed events, such as timestamp updates, are ignored; creates,
			    // deletes and renames of directories are not.
			    if (e.ChangeType == WatcherChangeTypes.Changed && Directory.Exists(e.FullPath)) { return; }
            }
			catch (Exception ex)
			{
				// A failing check is logged and the rescan is still queued.
				Logger.Warn(ex);
			}

			lock (_directoryRescanRequests)
			{
				// The whole watched root is queued, not the changed file, because discovery works
				// per root.
				_directoryRescanRequests.Add(send.Path);
			}

            // About to change, do a delayed request
			_watcherUpdateTimer.Start();
		}
		
		public void SuppressChangeNotification()
		{
			_isNotificationEnabled = false;
		}

		public void ResumeChangeNotification(bool clearNotifications = false)
		{
			_isNotificationEnabled = true;
			if (_isNotificationEnabled && !clearNotifications)
			{
				RefreshList(); // The actual notification occurs at the end of this method
			}
		}

		public void RemoveExtension([NotNull] ExtensionInfo extension)
		{
			if (extension == null) { throw new ArgumentNullException("extension"); }
			_extensions.Remove(extension);

			// Remove path from directory searches
			if (extension.FileSystemObject is DirectoryInfo)
			{
				// Removing the folder from Directories keeps the next refresh from adding the same
				// manual folder back.
				foreach (var directoryInfo in Directories.Where(t => t.IsSame((DirectoryInfo)extension.FileSystemObject)).ToList())
				{
					Directories.Remove(directoryInfo);
				}
			}

			RefreshList();
			OnAddonListChanged();
		}

		public void RepairExtension(ExtensionInfo extension)
		{
			if (extension == null) { throw new ArgumentNullException("extension"); }
		}
		
		public IModIntegrityCheckerResult CheckExtensionIntegrity(ExtensionInfo extension)
		{
			if (extension == null) { throw new ArgumentNullException("extension"); }
			// The result is stored on the extension as well as returned, so later readers of
			// ModCheckResult see the latest check.
			IModIntegrityCheckerResult result = new ModIntegrityChecker().Check(extension);

			extension.ModCheckResult = result;
			return result;
		}

		async Task IAsyncPreloadable.PreloadData(string settings)
		{
			if (!String.IsNullOrWhiteSpace(settings))
			{
				try
				{
					// The settings string is the JSON that SaveData produces; directories that are
					// blank or missing on disk are skipped.
					var localData = JsonSerializerHelper.DeserializeFromString<LocalExtensionStorageDataDto>(settings);

					foreach (var directory in localData.Directories.Where(FilterValidAndExistingDirectories))
					{
						var dirInfo = new DirectoryInfo(directory);
						Directories.Add(dirInfo);
					}

					foreach (var directory in localData.Autodetection.Where(p => !String.IsNullOrWhiteSpace(p)))
					{
						try
						{
							// AddWatcher already queues the path for a rescan and does not rescan
							// itself, because IsPreloaded is still false here.
							AddWatcher(directory);
							lock (_directoryRescanRequests)
							{
								_directoryRescanRequests.Add(directory);
							}
						}
						catch (Exception ex)
						{
							Logger.Warn(ex);
						}
					}

					// The forced first scan runs on the thread pool so loading does not block the
					// caller.
					await Task.Run(() =>
					{
						RequestExtensionListUpdate(true);

						foreach (var ext in _extensions)
						{
							_modPropertyUpdater.UpdateProperties(ext);
							_modSignatureCalculator.RecalculateSignature(ext, false);
							// Mods saved as discovered in an earlier session lose their
							// AutoIncludedLabel, so only folders new since the last save keep it.
							if (localData.DiscoveredMods.Contains(ext.FileSystemObject.FullName, StringComparer.InvariantCultureIgnoreCase))
							{
								foreach (var label in ext.TransientLabels.OfType<AutoIncludedLabel>().ToList())
								{
									ext.RemoveLabel(label);
								}
							}
						}
					});

					_watchers.Apply(w => w.EnableRaisingEvents = true);

					// If anything above throws, the error is logged and IsPreloaded stays false,
					// so later non-forced update requests do nothing.
					IsPreloaded = true;// Enables scanning features
				}
				catch (Exception ex)
				{
					Logger.Error(ex);
				}
			}
			else IsPreloaded = true; // nothing saved yet (first start): scanning is enabled all the same
		}

		private static bool FilterValidAndExistingDirectories(string path)
		{
			try
			{
				return !String.IsNullOrWhiteSpace(path) && Directory.Exists(path);
			}
			catch (Exception ex)
			{
				// Directory.Exists does not throw for bad paths, but the catch keeps one bad entry
				// from aborting the whole preload.
				Logger.Warn(ex); // Handle ArgumentExceptions
				return false;
			}
		}

		public bool IsPreloaded { get; private set; }

	    public bool IsRunning { get; private set; }

		public async Task RunAsync()
		{
			// The method finishes right away; it only marks the storage as running and raises
			// Started.
			await Task.FromResult(new object());
			IsRunning = true;
			Started.Raise(this, EventArgs.Empty);
		}

		public event EventHandler Started;

		string IAsyncPreloadable.SaveData()
		{
			try
			{
				var dto = new LocalExtensionStorageDataDto();

				// The three lists mirror what PreloadData reads: manual folders, watched roots and
				// the folders of all current extensions.
				dto.Directories.AddRange(Directories.Select(t => t.FullName).ToList());
				dto.Autodetection.AddRange(ListWatcherPaths().Select(t => t.FullName));
				dto.DiscoveredMods.AddRange(
					_extensions.ToList().Where(t => t.FileSystemObject != null).Select(t => t.FileSystemObject.FullName));

				return JsonSerializerHelper.SerializeToString(dto);
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
				// Failures are rethrown wrapped, unlike PreloadData, which only logs.
				throw new InvalidOperationException("Unable generate data.", ex);
			}
		}
		
		[NotNull]
		private async Task<IEnumerable<CustomModDescriptor>> ListCustomModsAsync()
		{
			return await Task.Run(() => _modDiscoveryStrategy.FindMods());
		}

		[PublicAPI]
		public void AddDirectory(string directory)
		{
			var newDir = new DirectoryInfo(directory);

			// A folder is added only if it exists, is not already listed and is not one of the
			// excluded internal game folders.
			if (newDir.Exists && !Directories.Any(t => t.IsSame(newDir)) && !GetExcludedInternalFolders().Any(t => new DirectoryInfo(t).IsSame(newDir)))
			{
				Directories.Add(new DirectoryInfo(directory));
				RefreshList();
			}

			var found =
				_extensions.Where(t => t.FileSystemObject is DirectoryInfo)
					.FirstOrDefault(t => ((DirectoryInfo)t.FileSystemObject).IsSame(newDir));

			// Properties are updated only when the integrity check returns ModOkResult.
			if (found != null && CheckExtensionIntegrity(found) is ModOkResult)
			{
				_modPropertyUpdater.UpdateProperties(found);
			}
		}

		[PublicAPI]
		public void AddFileSystemObject(string path)
		{
			if (Directory.Exists(path))
			{
				AddDirectory(path);
			}
		}

		public void Shutdown()
		{
			// Only RefreshList checks this flag, between steps, and stops at the next check.
			_isShuttingDown = true;
		}
	}
}
