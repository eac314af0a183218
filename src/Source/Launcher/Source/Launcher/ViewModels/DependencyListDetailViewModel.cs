/*
 * Shows the dependencies of one extension, tracks whether each is subscribed and loaded, and lets
 * the user subscribe to the ones that are missing. The constructor seeds a set of dependency nodes
 * from the extension's definitions and hooks two change events; the extension-list event runs
 * ReloadItems and the loaded-list event only refreshes loaded flags. When Steam is running,
 * initialized and online, ReloadItems widens a copy of that set through up to three rounds of
 * workshop detail queries. It then rebuilds RequiredExtensions and the counters, and sets the view
 * name and each item's state on the UI thread. Dispose detaches both handlers; otherwise the
 * managers keep this instance referenced and keep reloading it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Steam;
using SharedResources;
using SharedResources.Mvvm;
using Utils;
using Utils.Presentation;

namespace Launcher.ViewModels
{



    public class DependencyListDetailViewModel : ViewModel, IRequestCloseViewModel, IDisposable
    {
        /// <summary>
        /// ViewName moves through these values: Loading from construction, Working while
        /// subscribe-all runs, then Items or NoItems once a reload finishes.
        /// </summary>
        public const string LoadingViewName = "Loading";
        public const string WorkingViewName = "Working";
        public const string ItemsViewName = "Items";
        public const string NoItemsViewName = "NoItems";

        private readonly ExtensionInfo _extensionInfo;
        private readonly IExtensionManager _extensionManager;
        private readonly ILoadedExtensionsManager _loadManager;
        private readonly IEnumerable<IAddonIdentifier> _originators;
        private readonly ISet<DependencyNode> _requiredDependencies;
        private readonly ILauncherSteamFacade _steamFacade;
        private ISet<DependencyNode> _originallyAvailableNotLoaded;
        /// <summary>
        /// Holds the required nodes whose identifier is absent from the extension manager's list
        /// when the constructor runs.
        /// </summary>
        private ISet<DependencyNode> _originallyMissing;


        /// <summary>
        /// Starts at count 0 with a maximum of 1. The extension-list handler releases it only while
        /// the count is 0, so it never goes past its maximum and marks that at least one list
        /// change has arrived.
        /// </summary>
        private readonly SemaphoreSlim _extensionListSemaphoreSlim = new SemaphoreSlim(0, 1);
        private readonly NotifyingProperty<bool> IsAnyModMissingProperty = N.Create<bool>("IsAnyModMissing", false);
        private readonly NotifyingProperty<bool> IsAnyModNotLoadedProperty = N.Create<bool>("IsAnyModNotLoaded", false);
        private readonly NotifyingProperty<bool> IsDataLiveProperty = N.Create<bool>("IsDataLive", false);
        private readonly NotifyingProperty<bool> IsLoadedProperty = N.Create<bool>("IsLoaded", false);
        private readonly NotifyingProperty<bool> IsProblemFixableProperty = N.Create<bool>("IsProblemFixable", false);
        private readonly NotifyingProperty<int> MissingModsCountProperty = N.Create<int>("MissingModsCount", 0);
        private readonly NotifyingProperty<int> NotLoadedModsCountProperty = N.Create<int>("NotLoadedModsCount", 0);
        private readonly NotifyingProperty<string> ViewNameProperty = N.Create<string>("ViewName", null);

        public DependencyListDetailViewModel([NotNull] ExtensionInfo extensionInfo, [NotNull] ILauncherSteamFacade steamFacade, [NotNull] IExtensionManager extensionManager, [NotNull] ILoadedExtensionsManager loadManager)
        {
            if (extensionInfo == null)
                throw new ArgumentNullException(nameof(extensionInfo));
            if (steamFacade == null)
                throw new ArgumentNullException(nameof(steamFacade));
            if (extensionManager == null)
                throw new ArgumentNullException(nameof(extensionManager));
            if (loadManager == null)
                throw new ArgumentNullException(nameof(loadManager));

            // Starts true so the Subscribe command can execute until a reload finds Steam
            // unavailable and sets this to false.
            IsDataLive = true;
            ViewName = LoadingViewName;
            RequiredExtensions = new ObservableCollection<DependencyItemViewModel>();

            // The cast throws if the extension's identifier is not a Steam one. ReloadItems uses
            // this list to drop the extension itself from its own dependency list.
            _originators = new[] { (SteamAddonIdentifier)extensionInfo.Identifier };
            _extensionInfo = extensionInfo;
            _steamFacade = steamFacade;
            _requiredDependencies = new HashSet<DependencyNode>();

            // Because this is a HashSet, definitions that map to equal nodes are stored once.
            _requiredDependencies.AddRange(extensionInfo.DependencyDefinitions.Select(t => DependencyNode.From((SteamDependencyInfo)t)));
            _extensionManager = extensionManager;
            _loadManager = loadManager;

            _extensionManager.ExtensionsListChanged += ExtensionManagerOnExtensionsListChanged;
            _loadManager.LoadedExtensionsListChanged += ExtensionManagerOnLoadedExtensionsListChanged;

            // A required node counts as available when some extension in the manager's current
            // list has the same identifier.
            ISet<DependencyNode> availableDependencies = _requiredDependencies.Where(reqExt => _extensionManager.ObservableExtensions.Any(t => Equals(t.Identifier, reqExt.Identifier))).ToHashSet();
            _originallyMissing = _requiredDependencies.Except(availableDependencies).ToHashSet();
            // Filters on load state only, so nodes that are not installed at all are included too.
            _originallyAvailableNotLoaded = _requiredDependencies.Where(reqExt => !_loadManager.IsLoaded(reqExt.Identifier)).ToHashSet();
            
            SubscribeAll = new RelayCommand(SubscribeAllDependenciesExecute);
            // Per-item subscribe is enabled only while IsDataLive is true, which means the last
            // reload reached Steam.
            Subscribe = new RelayCommand<DependencyItemViewModel>(SubscribeSingleDependencyExecute, livm => IsDataLive);
            CancelCommand = new RelayCommand<object>(o => DoRequestClose(0));
            // Enabled only for an item whose Url is not blank. Missing items with a non-Steam
            // identifier get a null Url, so the command is disabled for them.
            ShowWebPage = new RelayCommand<DependencyItemViewModel>(o => BrowserUtils.TryOpenUrl(o.Url), o => o != null && !string.IsNullOrWhiteSpace(o.Url));
        }

        public void Dispose()
        {
            if (_extensionManager != null)
                _extensionManager.ExtensionsListChanged -= ExtensionManagerOnExtensionsListChanged;
            if (_loadManager != null)
                _loadManager.LoadedExtensionsListChanged -= ExtensionManagerOnLoadedExtensionsListChanged;
        }

        /// <summary>
        /// Sets IsSubscribed only when Steam reports success and does not reload the list. Because
        /// the method is async void, a failure in SubscribeAsync cannot be caught by the command
        /// that invoked it.
        /// </summary>
        private async void SubscribeSingleDependencyExecute(DependencyItemViewModel livm)
        {
            bool subscribed = await _steamFacade.SubscribeAsync(((SteamAddonIdentifier) livm.Identifier).PublishId);
            if (subscribed)
            {
                livm.IsSubscribed = true;
            }
        }

        /// <summary>
        /// Subscribes every checked, checkable item that is not yet subscribed and waits at most 30
        /// seconds for them. It then asks the load manager to lazy-load the checked items that are
        /// subscribed and reloads the list.
        /// </summary>
        private async void SubscribeAllDependenciesExecute()
        {
            IsAnyModMissing = false;
            ViewName = WorkingViewName;

            CancellationTokenSource tokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(30));
            CancellationToken ct = tokenSource.Token;

            // The token passed to Task.Run only stops tasks that have not started yet. A
            // subscription already awaiting Steam keeps running after the timeout.
            var subscribeTask = RequiredExtensions.Where(t => t.IsCheckable && t.IsChecked && !t.IsSubscribed).Select(itemViewModel => Task.Run(async () =>
            {
                bool result = await _steamFacade.SubscribeAsync(((SteamAddonIdentifier) itemViewModel.Identifier).PublishId);
                itemViewModel.IsSuperSubscribed = result;
                itemViewModel.IsSuperLoaded = result;
            }, ct)).ToList();

            // Continues when every subscription finishes or the 30-second token fires, whichever
            // comes first. On timeout, the steps below see whatever flags were set by then.
            await Task.WhenAny(Task.WhenAll(subscribeTask), ct.AsTask());

            // Selects by IsSubscribed, not by the IsSuperSubscribed flag that the tasks above set.
            var subscribed = RequiredExtensions.Where(t => t.IsCheckable && t.IsChecked && t.IsSubscribed).ToList();
            _loadManager.RequestLazyLoad(subscribed.Select(t => t.Identifier));
            subscribed.ForEach(t=> t.IsSuperLoaded = true);
            await ReloadItems();
        }

        /// <summary>
        /// Refreshes only each item's IsLoaded. Counts, item states and IsProblemFixable stay as
        /// they were until the next ReloadItems.
        /// </summary>
        private void ExtensionManagerOnLoadedExtensionsListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateIsLoadedStatus();
        }
        private void UpdateIsLoadedStatus()
        {
            foreach (DependencyItemViewModel o in RequiredExtensions)
            {
                o.IsLoaded = _loadManager.IsLoaded(o.Identifier);
            }
        }

        private void DoRequestClose(int code)
        {
            Result = code;
            RequestClose.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Because this runs on every list change, several reloads can overlap when events arrive
        /// in quick succession.
        /// </summary>
        private async void ExtensionManagerOnExtensionsListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_extensionListSemaphoreSlim.CurrentCount == 0)
                _extensionListSemaphoreSlim.Release();

            await ReloadItems();
        }

        /// <summary>
        /// The constructor never calls ReloadItems, so the view stays on Loading until this method
        /// or an extension-list change runs a reload.
        /// </summary>
        public async Task ForceReloadItems()
        {
            await ReloadItems();
        }
        private async Task ReloadItems()
        {
            List<ExtensionInfo> allExtensions = _extensionManager.ObservableExtensions.ToList();

            int currentLevel = 0;
            // The set is copied so that nodes found through Steam are not added to
            // _requiredDependencies. The nodes themselves are shared, though, so metadata written
            // onto them persists across reloads.
            HashSet<DependencyNode> requiredDependencies = new HashSet<DependencyNode>(_requiredDependencies);
            // Cast to a Steam identifier; a node with any other identifier type makes this throw.
            HashSet<ulong> ids = new HashSet<ulong>(requiredDependencies.Select(t => ((SteamAddonIdentifier) t.Identifier).PublishId));

            // Skips the Steam expansion unless the client is running, initialized and online.
            // IsDataLive records which case happened.
            if (_steamFacade.IsSteamClientRunning && _steamFacade.IsSteamInitialized && _steamFacade.IsOnline)
            {
                await QuerySteamForDependencies(currentLevel, ids, requiredDependencies, allExtensions);
                IsDataLive = true;
            }
            else
            {
                IsDataLive = false;
            }
            ISet<DependencyNode> availableInNewList = requiredDependencies.Where(reqExt => allExtensions.Any(t => Equals(t.Identifier, reqExt.Identifier))).ToHashSet();
            // For example, with required {A, B, C} where only A and C are in the manager's list,
            // currentMissing is {B}.
            ISet<DependencyNode> currentMissing = requiredDependencies.Except(availableInNewList).ToHashSet();
            ISet<DependencyNode> recentlyMissing = currentMissing.Intersect(availableInNewList).ToHashSet();
            ISet<DependencyNode> mustContain = requiredDependencies.Union(recentlyMissing).ToHashSet();

            // Existing items are refreshed against the new list before new items are added, so the
            // new items keep the flags they were created with.
            UpdateSubscriptionStatusForItems(allExtensions);
            // A missing node becomes a placeholder item only if it has a display name, for example
            // one filled in by the Steam query. Nameless missing nodes are not shown.
            var makeVirtual = currentMissing.Where(m => !string.IsNullOrWhiteSpace(m.DisplayName) && !RequiredExtensions.Any(t => Equals(m.Identifier, t.Identifier)));
            RequiredExtensions.AddRange(makeVirtual.Select(CreateMissingDependencyItemViewModel));

            // A node that is not shown yet is added only when an installed extension can be found
            // for it, taken from the node or looked up by identifier.
            foreach (var toBeDisplayed in mustContain.Where(t => RequiredExtensions.All(m => !Equals(m.Identifier, t.Identifier))))
            {
                var foundItem = toBeDisplayed.Extension ?? allExtensions.FirstOrDefault(t => Equals(t.Identifier, toBeDisplayed.Identifier));
                if (foundItem != null)
                {
                    RequiredExtensions.Add(DependencyItemViewModel.FromExtension(foundItem));
                }
            }

            // Removes the extension being inspected in case it appears among its own transitive
            // dependencies.
            RequiredExtensions.RemoveWhere(e => _originators.Any(t => Equals(t, e.Identifier)));
            RequiredExtensions.Sort(x => x.DisplayName);

            UpdateIsLoadedStatus();

            // For example, three items where one is unsubscribed and one is subscribed but not
            // loaded give MissingModsCount 1 and NotLoadedModsCount 1.
            MissingModsCount = RequiredExtensions.Count(t => !t.IsSubscribed);
            NotLoadedModsCount = RequiredExtensions.Count(t => t.IsSubscribed && !t.IsLoaded);
            IsAnyModMissing = MissingModsCount > 0;
            IsAnyModNotLoaded = NotLoadedModsCount > 0;
            // Reflects whether the inspected extension itself is loaded. Load problems in
            // dependencies only count as fixable when it is.
            IsLoaded = _loadManager.IsLoaded(_extensionInfo.Identifier);

            ShouldBeDisplayed = RequiredExtensions.Any();

            // View name, item states and the fixable flag are written on the UI thread, and
            // CommandManager is asked to re-query command states.
            Execute.OnUIThread(() =>
            {
                ViewName = RequiredExtensions.Any() ? ItemsViewName : NoItemsViewName;
                CommandManager.InvalidateRequerySuggested();
                foreach (DependencyItemViewModel o in RequiredExtensions)
                {
                    // Because && binds tighter than ||, an item is checkable when it is
                    // unsubscribed, or when the parent is loaded and this item is not. Every item
                    // is then pre-checked.
                    o.IsCheckable = !o.IsSubscribed || IsLoaded && !o.IsLoaded;
                    o.IsChecked = true;
                    if (!o.IsSubscribed)
                        o.State = DependencyItemViewModelState.NotSubscribed;
                    else if (!o.IsLoaded && IsLoaded)
                        o.State = DependencyItemViewModelState.NotLoaded;
                    else
                        o.State = DependencyItemViewModelState.Ok;
                }

                // True when something is unsubscribed, or when the parent is loaded and some
                // subscribed dependency is not.
                IsProblemFixable = IsAnyModMissing || (IsAnyModNotLoaded && IsLoaded);
            });
        }

        /// <summary>
        /// Treats presence in the extension list as subscribed. IsCheckable is set here from
        /// subscription alone and later widened on the UI thread in ReloadItems.
        /// </summary>
        private void UpdateSubscriptionStatusForItems(IList<ExtensionInfo> allExtensions)
        {
            foreach (DependencyItemViewModel requiredExtension in RequiredExtensions)
            {
                ExtensionInfo availableItem = allExtensions.FirstOrDefault(ext => Equals(ext.Identifier, requiredExtension.Identifier));

                if (availableItem != null)
                {
                    requiredExtension.Extension = availableItem;
                    requiredExtension.IsSubscribed = true;
                }
                else
                {
                    requiredExtension.Extension = null;
                    requiredExtension.IsSubscribed = false;
                }
                requiredExtension.IsLoaded = _loadManager.IsLoaded(requiredExtension.Identifier);
                requiredExtension.IsCheckable = !requiredExtension.IsSubscribed;
                if (requiredExtension.IsCheckable)
                {
                    requiredExtension.IsChecked = true;
                }
            }
        }


        /// <summary>
        /// Walks the dependency graph breadth-first, one Steam detail request per round, for at
        /// most three rounds. Each queried item gets a node (created if new) filled with title,
        /// author and size. Children of items from the last round are collected but never queried.
        /// </summary>
        private async Task QuerySteamForDependencies(int level, HashSet<ulong> ids, HashSet<DependencyNode> requiredDependencies, IList<ExtensionInfo> allExtensions)
        {
            while (level < 3 && ids.Any())
            {
                // The ids are copied into an array before the request, because ids is replaced
                // with the next round's set at the end of each loop.
                ulong[] tempCopyIds = ids.ToArray();
                UgcDetailReply result = await Task.Run(() => _steamFacade.RequestUgcDetailAsync(tempCopyIds, UgcDetailRequestFlags.Children));

                List<Task<string>> names = new List<Task<string>>(result.List.Count);
                foreach (SteamFileInfo item in result.List)
                {
                    // One task per returned item resolves the author's name. Each task blocks on
                    // .Result inside its own thread-pool task.
                    var task = new Task<string>(() => _steamFacade.UserNamesService.GetUserNameAsync(item.AuthorId).Result);
                    task.Start();
                    names.Add(task);
                }

                Task<string>[] arr = names.ToArray();
                await Task.WhenAll(arr);

                int index = 0;
                foreach (SteamFileInfo item in result.List)
                {
                    // Names are matched to items by index, which relies on names having been built
                    // in the same order as result.List.
                    item.Author = names[index++].Result;
                }

                HashSet<ulong> newIds = new HashSet<ulong>();
                foreach (SteamFileInfo item in result.List)
                {
                    {
                        DependencyNode forItemNode = requiredDependencies.FirstOrDefault(x => ((SteamAddonIdentifier)x.Identifier).PublishId == item.PublishedId);
                        if (forItemNode == null)
                        {
                            forItemNode = DependencyNode.From(new SteamAddonIdentifier(item.PublishedId));
                            requiredDependencies.Add(forItemNode);
                        }
                        forItemNode.Author = item.Author;
                        forItemNode.DisplayName = item.Title;
                        forItemNode.SizeInBytes = item.FileSize;

                        // An already-linked extension is kept; otherwise the node is linked to the
                        // installed extension with the same identifier, or to null.
                        if (forItemNode.Extension == null)
                        {
                            ExtensionInfo extensionInfo = allExtensions.FirstOrDefault(t => Equals(t.Identifier, forItemNode.Identifier));
                            forItemNode.Extension = extensionInfo;
                        }
                    }

                    // For example, if this round queried {A} and A has children {B, C} with B
                    // already required, only C goes into the next round.
                    if (item.ChildrenIds.Any())
                    {
                        var currentIds = requiredDependencies.Select(t => t.Identifier).OfType<SteamAddonIdentifier>().Select(t => t.PublishId);
                        newIds.AddRange(item.ChildrenIds.Except(ids).Except(currentIds));
                    }
                }
                ids = newIds;
                level++;
            }
        }

        /// <summary>
        /// Builds a placeholder row for a dependency that is not installed. The workshop URL is
        /// made only for Steam identifiers, and WasMissing marks the row as created for a missing
        /// node.
        /// </summary>
        private DependencyItemViewModel CreateMissingDependencyItemViewModel(DependencyNode dependencyNode)
        {
            string itemUrl = null;
            if (dependencyNode.Identifier is SteamAddonIdentifier)
            {
                itemUrl = string.Format(Configuration.Config.AddonWorkshopUrl, ((SteamAddonIdentifier) dependencyNode.Identifier).PublishId);
            }

            DependencyItemViewModel viewModel = new DependencyItemViewModel(dependencyNode.Identifier, dependencyNode.DisplayName, dependencyNode.Author, itemUrl, dependencyNode.SizeInBytes)
            {
                IsSubscribed = false,
                WasMissing = true
            };

            return viewModel;
        }

        #region Public

        public event EventHandler RequestClose;

        #endregion

        #region Properties

        public ObservableCollection<DependencyItemViewModel> RequiredExtensions { get; set; }
        public ICollectionView RequiredExtensionsView { get; set; }
        public ICommand SubscribeAll { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand Subscribe { get; private set; }
        public ICommand ShowWebPage { get; private set; }
        /// <summary>
        /// Set by DoRequestClose just before RequestClose is raised; the cancel command passes 0.
        /// </summary>
        public int Result { get; set; }
        /// <summary>
        /// Written at the end of every reload. It is a plain property, so bindings are not notified
        /// when it changes.
        /// </summary>
        public bool ShouldBeDisplayed { get; set; }

        public string ViewName
        {
            get { return GetValue<string>(ViewNameProperty); }
            set { SetValue(ViewNameProperty, value); }
        }

        public bool IsAnyModMissing
        {
            get { return GetValue<bool>(IsAnyModMissingProperty); }
            set { SetValue(IsAnyModMissingProperty, value); }
        }

        public bool IsDataLive
        {
            get { return GetValue<bool>(IsDataLiveProperty); }
            set { SetValue(IsDataLiveProperty, value); }
        }

        public bool IsLoaded
        {
            get { return GetValue<bool>(IsLoadedProperty); }
            set { SetValue(IsLoadedProperty, value); }
        }

        public bool IsAnyModNotLoaded
        {
            get { return GetValue<bool>(IsAnyModNotLoadedProperty); }
            set { SetValue(IsAnyModNotLoadedProperty, value); }
        }

        public int MissingModsCount
        {
            get { return GetValue<int>(MissingModsCountProperty); }
            set { SetValue(MissingModsCountProperty, value); }
        }

        public int NotLoadedModsCount
        {
            get { return GetValue<int>(NotLoadedModsCountProperty); }
            set { SetValue(NotLoadedModsCountProperty, value); }
        }

        public bool IsProblemFixable
        {
            get { return GetValue<bool>(IsProblemFixableProperty); }
            set { SetValue(IsProblemFixableProperty, value); }
        }

        #endregion

    }
}
