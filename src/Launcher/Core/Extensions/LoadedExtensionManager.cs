/*
 * Keeps the ordered list of loaded extensions and changes it through a queue of commands that one
 * long-running loop drains in batches. Load, Unload, Change, LoadAll, UnloadAll, Set and
 * SetExactly only enqueue a command, and Set and SetExactly also return a task that completes once
 * their command has been applied. The loop dispatches each command to an Impl method, which
 * computes a new list, often through the dependency manager, and installs it with
 * SwitchLoadedExtensionsList. Listeners get Reset notifications, and a waiter on
 * WaitForLoadedListUpdate is released after each batch. Identifiers requested before their
 * extension exists are held until it is added.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Launcher.Extensions.Models;
using log4net;
using Utils;
using Utils.Collections;
using Utils.Fun;
using Utils.Threading;

namespace Launcher.Extensions
{
	internal partial class LoadedExtensionManager : ILoadedExtensionsManager
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof (LoadedExtensionManager));
		private static readonly ILog LockLogger = LogManager.GetLogger("LockLogger");
		private readonly IDependencyManager _dependencyManager;
		/// <summary>
		/// Identifiers asked for through RequestLazyLoad whose extension is not yet known; the code
		/// takes an explicit lock on it because each use is a compound check-then-modify.
		/// </summary>
		private readonly SynchronizedCollection<IAddonIdentifier> _onAddedLoadList = new SynchronizedCollection<IAddonIdentifier>();

		/// <summary>
		/// Signalled at the end of every processed batch; being auto-reset, one signal releases one
		/// waiter, or the next one if nobody is waiting yet.
		/// </summary>
		private readonly AutoResetEvent _ladedWaitHandle = new AutoResetEvent(false);
		
		/// <summary>
		/// Commands waiting for the processing loop; producers add from any thread and the loop
		/// takes everything available at once.
		/// </summary>
		private readonly AsyncProducerConsumerCollection<LoadedExtensionCommand> _queuedLoadCommands = new AsyncProducerConsumerCollection<LoadedExtensionCommand>();
		private readonly Utils.Tasks.PauseToken _loadOrderChangesPaused;

		private readonly Task _loadOrderProcessingTask;

		private IReadOnlyList<IAddonIdentifier> _cachedLoadedList;
		/// <summary>
		/// Cleared together with the cached list under the write lock whenever the loaded list
		/// changes.
		/// </summary>
		private readonly IDictionary<IAddonIdentifier, int> _cacheLoadedListIndexes = new Dictionary<IAddonIdentifier, int>();
		private readonly ReaderWriterLockSlim _cacheSynchronizationLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
		private Func<IEnumerable<ExtensionInfo>> _getAllExtensions;
		private readonly OrderedObservableIdentifierSet _loadedExtensions = new OrderedObservableIdentifierSet();
		/// <summary>
		/// Serializes the compare-and-replace in SwitchLoadedExtensionsList so two switches cannot
		/// interleave.
		/// </summary>
		private readonly Object _switchLoadedExtensionsListLock = new Object();

		/// <summary>
		/// Raised only with a Reset action, either after a switch that really changed the list or
		/// after a batch with at least one successful command.
		/// </summary>
		public event NotifyCollectionChangedEventHandler LoadedExtensionsListChanged;

		public LoadedExtensionManager([NotNull] IDependencyManager dependencyManager)
		{
			if (dependencyManager == null)
				throw new ArgumentNullException("dependencyManager");
			this._dependencyManager = dependencyManager;
			// Any change to the set, including SetRange, drops the cached list and indexes.
			this._loadedExtensions.CollectionChanged += LoadedExtensionsOnCollectionChanged;

			// The task is created but not started, so commands queued before Initialize wait in
			// the queue until the loop begins.
			_loadOrderProcessingTask = new Task(ProcessLoadChanges, TaskCreationOptions.LongRunning);
		}

		public void Initialize([NotNull] Func<IEnumerable<ExtensionInfo>> getAllExtensions)
		{
			if (getAllExtensions == null)
				throw new ArgumentNullException("getAllExtensions");
			// RequestLazyLoad and LoadAll call this delegate, so Initialize must run before them.
			this._getAllExtensions = getAllExtensions;
			_loadOrderProcessingTask.Start();
		}



		public void HandleLazyLoad(NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					{
						IList<IAddonIdentifier> itemsToLoad;
						lock (_onAddedLoadList)
						{
							// Picks the pending identifiers that belong to the newly added
							// extensions and removes them from the pending list inside the same
							// lock, so each is loaded once.
							itemsToLoad =
								_onAddedLoadList
									.Intersect(e.NewItems.OfType<ExtensionInfo>().Select(t => t.Identifier)).ToList();
							_onAddedLoadList.RemoveAll(itemsToLoad);
						}
						// Loading runs directly on the calling thread, outside the lock and
						// without going through the command queue.
						LoadExtensions(itemsToLoad);
					}
					break;
				case NotifyCollectionChangedAction.Remove:
					{
						lock (_onAddedLoadList)
						{
							// Extensions that disappear stop being pending, so re-adding them
							// later will not load them automatically.
							ISet<IAddonIdentifier> internalyUnloadedAndLoadable =
								_onAddedLoadList
									.Intersect(e.OldItems.OfType<ExtensionInfo>().Select(t => t.Identifier)).ToHashSet();
							_onAddedLoadList.RemoveAll(internalyUnloadedAndLoadable);
						}
					}
					break;
			}
		}

		public void RequestLazyLoad(IEnumerable<IAddonIdentifier> identifiers)
		{
			if(identifiers == null)
				return;
			List<IAddonIdentifier> itemsToLoad = new List<IAddonIdentifier>();
			lock (_onAddedLoadList)
			{
				foreach (IAddonIdentifier addonIdentifier in identifiers)
				{
					// Known identifiers are loaded now; unknown ones are remembered once, without
					// duplicates, until HandleLazyLoad sees their extension added.
					if (_getAllExtensions().Any(t => Equals(t.Identifier, addonIdentifier)))
					{
						itemsToLoad.Add(addonIdentifier);
					}
					else if (!_onAddedLoadList.Contains(addonIdentifier))
						_onAddedLoadList.Add(addonIdentifier);
				}
			}
			this.LoadExtensions(itemsToLoad.ToArray());
		}


		public virtual IEnumerable<IAddonIdentifier> LoadedExtensions
		{
			get
			{
				return this._loadedExtensions;
			}
		}

		public int GetLoadOrder(IAddonIdentifier identifier)
		{
			if (identifier == null)
				throw new ArgumentNullException("identifier");
			int indexOf;
			// Returns -1 for an identifier that is not in the loaded list.
			if (!GetLoadedExtensionsIndexes().TryGetValue(identifier, out indexOf))
				return -1;
			return indexOf;
		}

		public bool IsLoaded(IAddonIdentifier identifier)
		{
			return GetLoadedExtensionsIndexes().ContainsKey(identifier);
		}



		/// <summary>
		/// Builds a fresh map on every call; for a duplicate identifier the first position wins,
		/// e.g. [A, B, A] gives A→0 and B→1.
		/// </summary>
		public IDictionary<IAddonIdentifier, int> GetLoadedExtensionsIndexes()
		{
			IReadOnlyList<IAddonIdentifier> loadedList = GetLoadedExtensions();
			var indexes = new Dictionary<IAddonIdentifier, int>();
			for (int i = 0; i < loadedList.Count; i++)
			{
				if (!indexes.ContainsKey(loadedList[i]))
					indexes.Add(loadedList[i], i);
			}
			return indexes;
		}

		private void ClearLoadedExtensionsCache()
		{
			this._cacheSynchronizationLock.EnterWriteLock();
			try
			{
				this._cachedLoadedList = null;
				_cacheLoadedListIndexes.Clear();
			}
			finally
			{
				this._cacheSynchronizationLock.ExitWriteLock();
			}
		}

		public void Unload(IEnumerable<ExtensionInfo> extensions)
		{
			foreach (ExtensionInfo extension in extensions)
				_queuedLoadCommands.Add(new UnloadExtensionCommand(extension));
		}

		private Task Enqueue(LoadedExtensionCommand loadCommand)
		{
			// The processing loop completes this source after the batch holding the command
			// succeeds, or faults it if the command throws.
			var taskCompletionSource = new TaskCompletionSource<Object>(false);
			loadCommand.TaskCompletionSource = taskCompletionSource;
			this._queuedLoadCommands.Add(loadCommand);
			return taskCompletionSource.Task;
		}

		public Task Set(IEnumerable<IAddonIdentifier> loadedAddonPublishedIds)
		{
			// The identifiers are copied now, so later changes to the caller's sequence do not
			// affect the queued command.
			return Enqueue(new SetLoadedExtensionsCommand(loadedAddonPublishedIds.ToList()));
		}

		public Task SetExactly(IEnumerable<IAddonIdentifier> loadedAddonPublishedIds)
		{
			return Enqueue(new SetLoadedExtensionsExactlyCommand(loadedAddonPublishedIds.ToList()));
		}

		#region QueueLogic

		private void LoadedExtensionsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			ClearLoadedExtensionsCache();
		}

		private void OnLoadedExtensionsListChanged(NotifyCollectionChangedEventArgs e)
		{
			NotifyCollectionChangedEventHandler handler = LoadedExtensionsListChanged;
			if (handler != null) 
				handler(this, e);
		}

		public void Load(ExtensionInfo extension)
		{
			_queuedLoadCommands.Add(new LoadExtensionCommand(extension));
		}

		public void LoadAll()
		{
			_queuedLoadCommands.Add(new LoadAllExtensionCommand());
		}

		public void UnloadAll()
		{
			_queuedLoadCommands.Add(new UnloadAllExtensionCommand());
		}


		public void Unload([NotNull] ExtensionInfo extension)
		{
			_queuedLoadCommands.Add(new UnloadExtensionCommand(extension));
		}

		public void Change(ExtensionInfo movedExtension, ExtensionInfo targetExtension)
		{
			_queuedLoadCommands.Add(new ChangeExtensionOrder(movedExtension, targetExtension));
		}

		public void SwitchLoadedExtensionsList(IEnumerable<IAddonIdentifier> newCollection)
		{
			lock (_switchLoadedExtensionsListLock)
			{
				var newCollectionList = newCollection as IList<IAddonIdentifier> ?? newCollection.ToList();
				if (this.GetLoadedExtensions().SequenceEqual(newCollectionList))
					return;
				this._loadedExtensions.SetRange(newCollectionList);
				// Clears the cache again right after SetRange, which has already triggered a clear
				// through the change handler.
				ClearLoadedExtensionsCache();
			}
			// Raised after the lock is released, so handlers run outside it; an unchanged list
			// returns early and raises nothing.
			OnLoadedExtensionsListChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}
		async void ProcessLoadChanges()
		{
			while (true)
			{
				// While paused, the loop waits before taking any further commands; queued commands
				// keep accumulating.
				if (_loadOrderChangesPaused.IsPaused)
					await _loadOrderChangesPaused.WaitWhilePausedAsync();
				// Takes every command available at this moment as one batch, waiting if the queue
				// is empty.
				var dequeCommands = (await _queuedLoadCommands.TakeAllAvailableWaitable()).ToList();

				// Commands before the last IOverrideCommand are dropped from the batch; e.g. if
				// Set Y is the last override in [Load A, Set X, Unload B, Set Y, Load C], the
				// batch becomes [Set Y, Load C].
				LoadedExtensionCommand lastIOverrideCommand = dequeCommands.LastOrDefault(t => t is IOverrideCommand);
				if (lastIOverrideCommand != null)
				{
					int index = dequeCommands.IndexOf(lastIOverrideCommand);
					dequeCommands.RemoveRange(0, index);
				}

				var raisedCommands = new List<LoadedExtensionCommand>();
				bool refresh = false;
				foreach (LoadedExtensionCommand current in dequeCommands)
				{
					// A failing command is logged, faults its own task and is skipped, so the rest
					// of the batch still runs.
					try
					{
						Raise(current);
					}
					catch (Exception ex)
					{
						Logger.Error("Failed to process load command", ex);
						if (current.TaskCompletionSource != null)
							current.TaskCompletionSource.TrySetException(ex);
						continue;
					}
					raisedCommands.Add(current);
					refresh = true;
				}
				if (refresh)
				{
					// One Reset for the whole batch, raised before the waiting tasks are
					// completed, so awaiting callers see listeners already notified.
					OnLoadedExtensionsListChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

					foreach (LoadedExtensionCommand cmdComplete in raisedCommands.Where(t => t.TaskCompletionSource != null))
					{
						cmdComplete.TaskCompletionSource.SetResult(true);
					}
				}

				// Set even when nothing succeeded, so WaitForLoadedListUpdate wakes after every
				// batch.
				_ladedWaitHandle.Set();
			}
		}

		private void Raise(LoadedExtensionCommand current)
		{
			// Dispatches on the runtime type of the command to the matching Impl method.
			Switch.Create(current)
				.Case<UnloadAllExtensionCommand>(t => UnloadAllImpl())
				.Case<LoadAllExtensionCommand>(t => LoadAllImpl())
				.Case<LoadExtensionCommand>(t => LoadExtensionImpl(t.Extension))
				.Case<UnloadExtensionCommand>(t => UnloadExtensionImpl(t.Extension))
				.Case<SetLoadedExtensionsCommand>(t=> SetLoadedExtensionsImpl(t.Extensions))
				.Case<SetLoadedExtensionsExactlyCommand>(t=> SetLoadedExtensionsExactlyImpl(t.Extensions))
				.Case<ChangeExtensionOrder>(t => ChangeExtensionLoadOrderImpl(t.MovedExtension, t.TargetExtension), false);
		}

		[Obsolete]
		bool Refresh()
		{
			ClearLoadedExtensionsCache();
			IReadOnlyList<IAddonIdentifier> before = GetLoadedExtensions();
			SetLoadedExtensionsSilent(GetLoadedExtensions());
			IReadOnlyList<IAddonIdentifier> after = GetLoadedExtensions();
			return !before.SequenceEqual(after);
		}

		void SetLoadedExtensionsSilent(IEnumerable<IAddonIdentifier> loadedAddonPublishedIds)
		{
			SwitchLoadedExtensionsList(loadedAddonPublishedIds);
		}

		public async Task WaitForLoadedListUpdate()
		{
			// Waits for the end of a processing batch, for at most 60 seconds.
			await _ladedWaitHandle.ToTask(TimeSpan.FromSeconds(60));
		}

		
		private void UnloadAllImpl()
		{
			this.SwitchLoadedExtensionsList(Enumerable.Empty<IAddonIdentifier>());
		}
		
		private bool UnloadExtensionImpl([NotNull]IEnumerable<ExtensionInfo> extensions)
		{
			if (extensions == null)
				throw new ArgumentNullException("extensions");
			var extensionsToUnload = extensions.ToHashSet();
			
			Logger.DebugFormat("Unloading {0}:", String.Join("; ", extensionsToUnload.Select(extension => String.Format("name = {1}, id = {0}", extension.Identifier, extension.DisplayName))));

			List<IAddonIdentifier> items;
			// The dependency manager computes the remaining list from the set to unload and a copy
			// of the current list; a false result leaves the list untouched.
			bool precondition = _dependencyManager.SolveOrphanedDependencies(extensionsToUnload, out items, new List<IAddonIdentifier>(LoadedExtensions));
			
			if (!precondition)
				return false;
			this.SwitchLoadedExtensionsList(items);
			_dependencyManager.Recalculate();
			_dependencyManager.Notify();
			return true;
		}

		private void SetLoadedExtensionsImpl(IEnumerable<IAddonIdentifier> loadedAddonPublishedIds)
		{
			// Runs the requested identifiers through the dependency chain before installing them,
			// unlike SetLoadedExtensionsExactlyImpl, which installs them as given.
			IList<IAddonIdentifier> items = _dependencyManager.CreateDependencyChain(null, ChangeType.Refresh, loadedAddonPublishedIds.ToList());
			this.SwitchLoadedExtensionsList(items);
			_dependencyManager.Notify();
		}


		private void SetLoadedExtensionsExactlyImpl(IEnumerable<IAddonIdentifier> loadedAddonPublishedIds)
		{
			this.SwitchLoadedExtensionsList(loadedAddonPublishedIds);
			_dependencyManager.Notify();
		}

		private void LoadExtensionImpl([NotNull] ExtensionInfo extension)
		{
			// The new extension is appended after the current list before dependencies are
			// examined.
			var loadList = new List<IAddonIdentifier>(LoadedExtensions) { extension.Identifier };

			DependencyDetectionResult dependencies = _dependencyManager.PreviewDependencyChain(new[] { extension.Identifier }, ChangeType.Add, loadList, new List<IAddonIdentifier>(LoadedExtensions));
			// Extra identifiers are added only when the preview reports missing or loadable
			// dependencies.
			bool dependenciesInList = dependencies.MissingNodes.Any() || dependencies.AvailableForLoad.Any();
			if (dependenciesInList)
			{
				var eventArgs = new DependencyChangeByLoadEventArgs(null, dependencies.AllDependencies, new[] { extension.Identifier });

				// Adds the dependencies the event args report as selected to load, after the
				// requested extension.
				loadList.AddRange(eventArgs.SelectedToLoad);
			}

			IList<IAddonIdentifier> items = _dependencyManager.HandleDependenciesInAvailableExtensions(loadList);


			this.SwitchLoadedExtensionsList(items);

			_dependencyManager.Notify();
		}

		/// <summary>
		/// Public and applied on the calling thread, not through the command queue.
		/// </summary>
		public void LoadExtensions([NotNull]IList<IAddonIdentifier> extensions)
		{
			if (extensions == null)
				throw new ArgumentNullException("extensions");

			// Union keeps the current order and appends only new identifiers, e.g. loaded [A, B]
			// plus [B, C] gives [A, B, C].
			var loadList = new List<IAddonIdentifier>(LoadedExtensions).Union(extensions).ToList();

			IList<IAddonIdentifier> items = _dependencyManager.HandleDependenciesInAvailableExtensions(loadList);

			this.SwitchLoadedExtensionsList(items);
			this._dependencyManager.Notify();
		}

		private void LoadAllImpl()
		{
			// Extensions not yet loaded are appended after the current list, ordered by display
			// name.
			IEnumerable<IAddonIdentifier> newItemsToLoad =
				_getAllExtensions().Where(t => !LoadedExtensions.Contains(t.Identifier))
					.OrderBy(t => t.DisplayName)
					.Select(t => t.Identifier);
			var loadList = new List<IAddonIdentifier>(LoadedExtensions);
			loadList.AddRange(newItemsToLoad);

			IList<IAddonIdentifier> items = _dependencyManager.CreateDependencyChain(null, ChangeType.LoadAll, loadList);
			this.SwitchLoadedExtensionsList(items);
		}

		private bool UnloadExtensionImpl([NotNull]ExtensionInfo extension)
		{
			if (extension == null)
				throw new ArgumentNullException("extension");


			return UnloadExtensionImpl(new[] { extension });
		}

		private void ChangeExtensionLoadOrderImpl(ExtensionInfo movedExtension, ExtensionInfo targetExtension)
		{
			// Works on a copy; an early return discards the copy and leaves the loaded list as it
			// was.
			var loadList =this.GetLoadedExtensions().ToList();

			if(targetExtension == null)
			{
				// With no target, the moved extension goes to the end of the list.
				int movedIndex = loadList.IndexOf(movedExtension.Identifier);
				if (movedIndex < 0)
					return;
				loadList.RemoveAt(movedIndex);
				loadList.Add(movedExtension.Identifier);
			}
			else
			{
				int movedIndex = loadList.IndexOf(movedExtension.Identifier);
				if (movedIndex < 0)
					return;
				// Removal happens before the target is located, so the moved item lands just
				// before the target: [A, B, C, D] moving A to C gives [B, A, C, D], and moving D
				// to B gives [A, D, B, C].
				loadList.RemoveAt(movedIndex);
				int targetIndex = loadList.IndexOf(targetExtension.Identifier);

				// Also reached when the moved and target extensions share an identifier, since
				// removal takes the target out of the list, so nothing changes.
				if (targetIndex < 0)
					return;
				loadList.Insert(targetIndex, movedExtension.Identifier);
			}

			this.SwitchLoadedExtensionsList(loadList);
		}

		#endregion
	}
}
