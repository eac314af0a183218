/*
 * Shows the dependencies that a requested set of extensions needs, and lets the user subscribe to
 * them through Steam before loading. Load2 builds the list: when Steam is live it walks the
 * Workshop dependency tree, and it compares the result with the extension manager's list and the
 * load manager's state. The constructor subscribes to the extension manager's list-change event,
 * which reruns Load2 and signals a semaphore. OkCommand waits on that semaphore until newly
 * subscribed items appear in the list. Commands end the dialog by setting Result and raising
 * RequestClose, and Dispose must be called to detach the list-change handler.
 */
using System;
using System.Collections.Specialized;
using Launcher.Configuration;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Steam;
using SharedResources;
using SharedResources.Mvvm;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using Utils;




namespace Launcher.ViewModels
{
	public class DependencyLoadViewModel : ViewModel, IRequestCloseViewModel, IDisposable
	{
		/// <summary>
		/// Copied into a set at construction; Load2 starts each refresh from a fresh copy, so nodes
		/// it discovers never accumulate here.
		/// </summary>
		private readonly ISet<DependencyNode> _requiredDependencies;
		private readonly IEnumerable<IAddonIdentifier> _originators;
		private readonly ILauncherSteamFacade _steamFacade;
		private readonly IExtensionManager _extensionManager;
		private readonly ILoadedExtensionsManager _loadManager;
		/// <summary>
		/// Snapshots from construction time of required nodes that are not loaded and not in the
		/// extension list; Load2 recomputes its own versions.
		/// </summary>
		private ISet<DependencyNode> _originallyAvailableNotLoaded;
		private ISet<DependencyNode> _originallyMissing;

		public event EventHandler RequestClose;

		public ObservableCollection<LoadItemViewModel> RequiredExtensions { get; set; }
		public ICollectionView RequiredExtensionsView { get; set; }
		public ICommand SubscribeAll { get; private set; }
		public ICommand CancelCommand { get; private set; }
		public ICommand OkCommand { get; private set; }

		public ICommand IgnoreCommand { get; private set; }

		public ICommand Subscribe { get; set; }

        public ICommand ShowWebPage { get; private set; }

        public DependencyLoadViewModelResult Result { get; private set; }



		private readonly NotifyingProperty<string> ViewNameProperty = N.Create<string>("ViewName", null);
		public string ViewName
		{
			get { return GetValue<string>(ViewNameProperty); }
			set { SetValue<string>(ViewNameProperty, value); }
		}

		private readonly NotifyingProperty<bool> IsDataLiveProperty = N.Create<bool>("IsDataLive", false);
		public bool IsDataLive
		{
			get { return GetValue<bool>(IsDataLiveProperty); }
			set { SetValue<bool>(IsDataLiveProperty, value); }
		}

		public bool ShouldBeDisplayed { get; set; }

		public DependencyLoadViewModel([NotNull] IEnumerable<IAddonIdentifier> originators, [NotNull] IEnumerable<DependencyNode> requiredDependencies, [NotNull] ILauncherSteamFacade steamFacade, [NotNull] IExtensionManager extensionManager, [NotNull] ILoadedExtensionsManager loadManager)
		{
			if (originators == null) throw new ArgumentNullException("originators");
			if (requiredDependencies == null) throw new ArgumentNullException("requiredDependencies");
			if (steamFacade == null) throw new ArgumentNullException("steamFacade");
			if (extensionManager == null) throw new ArgumentNullException("extensionManager");
			if (loadManager == null) throw new ArgumentNullException("loadManager");
			this.IsDataLive = true;
			_requiredDependencies = requiredDependencies.ToHashSet();

			RequiredExtensions = new ObservableCollection<LoadItemViewModel>();
            _originators = originators;
			_steamFacade = steamFacade;
			_extensionManager = extensionManager;
			_loadManager = loadManager;

			_extensionManager.ExtensionsListChanged += ExtensionManagerOnExtensionsListChanged;
			
			// Matches by Identifier equality against the extension list at construction; e.g.
			// required {A, B} with only A listed gives a missing set of {B}.
			var availableInList = _requiredDependencies.Where(reqExt => _extensionManager.ObservableExtensions.Any(t => object.Equals(t.Identifier, reqExt.Identifier))).ToHashSet();
			_originallyMissing = _requiredDependencies.Except(availableInList).ToHashSet();
			_originallyAvailableNotLoaded = _requiredDependencies.Where(reqExt => !_loadManager.IsLoaded(reqExt.Identifier)).ToHashSet();

			SubscribeAll = new RelayCommand(
				async () =>
				{


					// Thirty-second bound for the whole subscribe pass.
					var cts = new CancellationTokenSource(TimeSpan.FromSeconds(30));
					var ct = cts.Token;

					// Only items not yet subscribed are sent, whether or not they are checked, and
					// each request runs on the thread pool in parallel.
					var subscriptionTasks = RequiredExtensions.Where(t => !t.IsSubscribed).Select(itemViewModel => Task.Run(async () =>
					{
						var result = await _steamFacade.SubscribeAsync(((SteamAddonIdentifier)itemViewModel.Identifier).PublishId);
						itemViewModel.IsSubscribed = result;
						
					}, ct)).ToList();
					// Continues on whichever finishes first: all subscriptions or the token's
					// task, so a stalled request cannot hold the dialog past the timeout.
					await Task.WhenAny(Task.WhenAll(subscriptionTasks), ct.AsTask());

					DoRequestClose(DependencyLoadViewModelResult.SubscribeAll);
				});

			Subscribe = new RelayCommand<LoadItemViewModel>(
				async (LoadItemViewModel livm) => 
				{
					
					var result = await _steamFacade.SubscribeAsync(((SteamAddonIdentifier)livm.Identifier).PublishId);
					if(result)
						livm.IsSubscribed = true;
				});

			CancelCommand = new RelayCommand(() => DoRequestClose(DependencyLoadViewModelResult.None));


            ShowWebPage = new RelayCommand<LoadItemViewModel>(
                o => BrowserUtils.TryOpenUrl(o.Url),
                o => o != null && String.IsNullOrWhiteSpace(o.Url) == false);




			OkCommand = new RelayCommand(
				async () =>
				{
					// Switches the view to its busy state while the subscribe-then-wait sequence
					// runs.
					ViewName = "Working";

					var cts = new CancellationTokenSource(TimeSpan.FromSeconds(30));
					var ct = cts.Token;
					// Unlike SubscribeAll, this honours the user's checkboxes.
					var subscribeBeforeLoad = RequiredExtensions.Where(t => t.IsChecked && !t.IsSubscribed).ToList();
					var idsToSubscribe = subscribeBeforeLoad.Select(t => t.Identifier).OfType<SteamAddonIdentifier>().ToList();
					var subscriptionTasks = subscribeBeforeLoad.Select(itemViewModel => Task.Run(async () =>
					{
						var result = await _steamFacade.SubscribeAsync(((SteamAddonIdentifier)itemViewModel.Identifier).PublishId);
						itemViewModel.IsSubscribed = result;
						
					}, ct)).ToList();

					await Task.WhenAny(Task.WhenAll(subscriptionTasks), ct.AsTask());

					// After subscribing, polls until every subscribed id appears in the extension
					// list, waking on each list-change signal; cancellation after the same thirty
					// seconds ends the wait, and the dialog closes either way.
					await Task.Run(async () =>
					{
						while (true)
						{
							if (ct.IsCancellationRequested)
								return false;

							if (idsToSubscribe.All(s => _extensionManager.ObservableExtensions.Any(t => object.Equals(t.Identifier, s))))
								return true;
							// The handler releases this semaphore on list changes, so the loop
							// re-checks only after the list has actually changed.
							try { await _extensionListSemaphoreSlim.WaitAsync(ct); } catch (OperationCanceledException) { return false; }
						}
					});



					DoRequestClose(DependencyLoadViewModelResult.SubscribeAll);
				});

			IgnoreCommand = new RelayCommand(
				() =>
				{
					// Closes with the same result code as subscribing but with nothing checked.
					RequiredExtensions.Apply(t => t.IsChecked = false);
					DoRequestClose(DependencyLoadViewModelResult.SubscribeAll);
				});
		}


		/// <summary>
		/// Async void, so any exception from Load2 escapes to the synchronization context instead
		/// of a caller.
		/// </summary>
		private async void SteamFacadeOnSubscribed(object sender, SteamLayerWrap.SubscribeArgs e)
		{

			await Load2();

		}

		private void DoRequestClose(DependencyLoadViewModelResult code)
		{
			Result = code;
			RequestClose.Raise(this);

		}


        /// <summary>
        /// Starts at zero with a maximum of one, so a waiter blocks until the first list change.
        /// </summary>
        private readonly SemaphoreSlim _extensionListSemaphoreSlim = new SemaphoreSlim(0, 1);
		private async void ExtensionManagerOnExtensionsListChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Releases only when empty; several changes before the waiter runs coalesce into one
			// signal instead of exceeding the maximum count.
			if (_extensionListSemaphoreSlim.CurrentCount == 0)
				_extensionListSemaphoreSlim.Release();
			await Load2();
		}

		/// <summary>
		/// Used for the initial fill, then switches the view from its loading state to the item
		/// list.
		/// </summary>
		public async Task ForceLoad2()
		{
			await Load2();
			ViewName = "Items";
		}

		/// <summary>
		/// Rebuilds RequiredExtensions from the current extension list, enriching nodes with
		/// Workshop details first when Steam is reachable.
		/// </summary>
		private async Task Load2()
		{
			var allExtensions = _extensionManager.ObservableExtensions;

			var level = 0;

			var requiredDependencies = new HashSet<DependencyNode>(_requiredDependencies);
			// Each required node's Identifier is cast to SteamAddonIdentifier, so a node with
			// another identifier type throws InvalidCastException here.
			HashSet<ulong> ids = new HashSet<ulong>(requiredDependencies.Select(t => ((SteamAddonIdentifier)t.Identifier).PublishId));

			if (_steamFacade.IsSteamClientRunning && _steamFacade.IsSteamInitialized && _steamFacade.IsOnline)
				this.IsDataLive = true;
			else
				this.IsDataLive = false;

			if (IsDataLive)
			{
				// At most three requests. Example: required {A}, and A's children are B and C:
				// level 0 queries [A] and yields {B, C}; level 1 queries [B, C]; a child of B that
				// is already known is skipped, and the loop stops once no new ids remain.
				while (level < 3 && ids.Any())
				{
					var ugcDetailRequest = await this._steamFacade.RequestUgcDetailAsync(ids.ToArray(), UgcDetailRequestFlags.Children);

					var newIds = new HashSet<ulong>();
					foreach (var item in ugcDetailRequest.List)
					{
						// Items without a "Mod" tag are skipped, along with their children.
						if (!item.Tags.Contains("Mod", StringComparer.InvariantCultureIgnoreCase))
							continue;

						var depNode = requiredDependencies.FirstOrDefault(x => ((SteamAddonIdentifier)x.Identifier).PublishId == item.PublishedId);
						if (null == depNode)
						{
							depNode = DependencyNode.From(new SteamAddonIdentifier(item.PublishedId));
							requiredDependencies.Add(depNode);
						}

						depNode.Author = item.Author;
						depNode.DisplayName = item.Title;
						depNode.SizeInBytes = item.FileSize;

						if (depNode.Extension == null)
						{
							var info = allExtensions.FirstOrDefault(t => object.Equals(t.Identifier, depNode.Identifier));

							depNode.Extension = info;
						}

						if (item.ChildrenIds.Any())
						{
							var knownChildIds =  requiredDependencies.Select(t => t.Identifier).OfType<SteamAddonIdentifier>().Select(t => t.PublishId);
							// Excludes ids queried this round and ids already known, so cycles in
							// the dependency graph are not requested again.
							newIds.AddRange(item.ChildrenIds.Except(ids).Except(knownChildIds));
                        }
					}


					ids = newIds;
					level++;
				}
			}

			var availableInList = requiredDependencies.Where(reqExt => allExtensions.Any(t => object.Equals(t.Identifier, reqExt.Identifier))).ToHashSet();
			var missing = requiredDependencies.Except(availableInList).ToHashSet();

			var intersect = missing.Intersect(availableInList);
			missing.ExceptWith(availableInList);
			// Required nodes whose identifiers the load manager does not report as loaded.
			var availableNotLoaded = requiredDependencies.Union(intersect).Where(reqExt => !_loadManager.IsLoaded(reqExt.Identifier)).ToHashSet();

			// Subscription state follows presence in the extension list: a listed item counts as
			// subscribed, and an unlisted one does not.
			foreach (var requiredExtension in RequiredExtensions)
			{
				var info1 = allExtensions.FirstOrDefault(ext => Equals(ext.Identifier, requiredExtension.Identifier));
				if (info1 != null)
				{
					requiredExtension.Extension = info1;
					requiredExtension.IsSubscribed = true;
				}
				else
				{
					requiredExtension.Extension = null;
					requiredExtension.IsSubscribed = false;
				}
			}

			// Missing nodes are added only once they have a display name, which normally comes
			// from the Workshop query, and only if no row already has their identifier.
			IEnumerable<DependencyNode> missingNotInRequiredExtensions = missing.Where(m => !string.IsNullOrWhiteSpace(m.DisplayName) && !RequiredExtensions.Any(t => object.Equals(m.Identifier, t.Identifier)));
			RequiredExtensions.AddRange(missingNotInRequiredExtensions.Select(CreateMissingDependencyItemViewModel));

			// Compares against the attached extension's identifier when the node has one, so an
			// extension already shown is not added twice.
			foreach (var dependencyNode in availableNotLoaded.Where(t => RequiredExtensions.All(m => !object.Equals(m.Identifier, t.Extension != null ? t.Extension.Identifier : t.Identifier))))
			{
				var info = dependencyNode.Extension ?? allExtensions.FirstOrDefault(t => object.Equals(t.Identifier, dependencyNode.Identifier));
				if (info != null)
				{
					RequiredExtensions.Add(LoadItemViewModel.FromExtension(info));
				}
			}

			//Remove root extensions that were in load request
			RequiredExtensions.RemoveWhere(e => _originators.Any(t => Equals(t, e.Identifier)));

			// Sorting and removal run after every addition, so originators never show and the
			// order does not depend on which branch added a row.
			RequiredExtensions.Sort(x => x.DisplayName);
			this.ShouldBeDisplayed = RequiredExtensions.Any();


			// Prompts WPF to re-evaluate CanExecute on commands bound to the changed list.
			CommandManager.InvalidateRequerySuggested();


			// Each refresh rechecks every row, so checkboxes cleared earlier are set again.
			foreach (var requiredExtension in RequiredExtensions)
			{
				requiredExtension.IsChecked = true;
				requiredExtension.State = requiredExtension.IsSubscribed ? DependencyItemViewModelState.Subscribed : DependencyItemViewModelState.NotSubscribed;
			}
		}

		private LoadItemViewModel CreateMissingDependencyItemViewModel(DependencyNode dependencyNode)
		{
			string url = null;
			var steamAddonIdentifier = dependencyNode.Identifier as SteamAddonIdentifier;
			if (steamAddonIdentifier != null)
			{
				// Non-Steam identifiers leave the URL null, which disables ShowWebPage for that
				// row.
				url = string.Format(Config.AddonWorkshopUrl, steamAddonIdentifier.PublishId);
			}
			return new LoadItemViewModel(dependencyNode.Identifier, dependencyNode.DisplayName, dependencyNode.Author, url, dependencyNode.SizeInBytes) { IsSubscribed = false, WasMissing = true};
		}


		/// <summary>
		/// Detaches the list-change handler; while it stays attached, every list change keeps
		/// rerunning Load2 on this instance.
		/// </summary>
		public void Dispose()
		{
			if (_extensionManager != null)
				this._extensionManager.ExtensionsListChanged -= ExtensionManagerOnExtensionsListChanged;
		}
	}
}
