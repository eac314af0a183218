/*
 * Tracks a batch of server mods from subscription to installation and exposes one row per mod for
 * a waiting screen. SubscribeAsync gathers the Steam ids to wait for, creates one
 * TaskCompletionSource per id in _completionSources, publishes the rows, and subscribes the
 * SubscribeAndLoad ids. Download-progress and ModSynchronized events then update rows and complete
 * sources, and WaitAsync finishes once every source has completed. _completionSources is only
 * assigned in SubscribeAsync, so that call must come before WaitAsync and before the handlers look
 * anything up. Row changes go through _uiContext so the bound collection is touched on the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Steam;
using Launcher.ViewModels.Servers.Actions;
using Utils;
using Utils.Threading;

namespace Launcher.ViewModels.Servers
{
	internal class WaitScreen
	{
		/// <summary>
		/// Keyed by published id. Each source completes with true once that mod is installed.
		/// </summary>
		private IDictionary<ulong, TaskCompletionSource<object>> _completionSources;
		private readonly Utils.Threading.IContext _uiContext;
		private CancellationToken _token;
		private readonly Launcher.Extensions.IExtensionManager _extensionManager;
		private Launcher.Steam.ISteamUgcDownloadManager _steamUgcDownloadManager;

		public ObservableCollection<WaitScreenItemViewModel> Items { get; private set; }

		private readonly CancellationTokenSource _cts = new CancellationTokenSource();

		public WaitScreen(IExtensionManager extensionManager, ISteamUgcDownloadManager ugcDownloadManager, IContext uiContext)
		{
			_extensionManager = extensionManager;
			_steamUgcDownloadManager = ugcDownloadManager;
			_uiContext = uiContext;
			this.Items = new ObservableCollection<Launcher.ViewModels.Servers.WaitScreenItemViewModel>();
			// Ignores ids that are not being waited on. For tracked ids, the matching row is set
			// to Downloading and given the reported percentage on the UI context.
			this._steamUgcDownloadManager.UgcDownloadProgressChanged += ((object sender, Launcher.Steam.UgcDownloadProgressArgs args) => {
				if (this._completionSources.ContainsKey(args.PublishedId))
				{
					Launcher.ViewModels.Servers.WaitScreenItemViewModel waitScreenItemViewModel = this.Items.FirstOrDefault<Launcher.ViewModels.Servers.WaitScreenItemViewModel>((Launcher.ViewModels.Servers.WaitScreenItemViewModel t) => t.PublishedId == args.PublishedId);
					if (waitScreenItemViewModel != null)
					{
						this._uiContext.Invoke(delegate
						{
							waitScreenItemViewModel.Status = Launcher.ViewModels.Servers.WaitScreenItemStatus.Downloading;
							waitScreenItemViewModel.SetProgress((double)args.Progress.Percentage);
						});
					}
				}
			});
			this._steamUgcDownloadManager.UgcDownloadComplete += ((object sender, Launcher.Steam.UgcDownloadCompleteEventArgs args) => {
			});
			this._token = this._cts.Token;
			// Cancelling _cts cancels every source. TrySetCanceled leaves sources that already
			// completed untouched.
			this._token.Register(delegate
			{
				foreach (KeyValuePair<ulong, TaskCompletionSource<object>> keyValuePair in this._completionSources)
				{
					keyValuePair.Value.TrySetCanceled();
				}
			});
			extensionManager.ModSynchronized += this.ExtensionManagerOnModSynchronized;
		}

		/// <summary>
		/// Completes a source only for an extension that has a Steam identifier, is tracked, and
		/// reports IsInstalled. Other extensions, including those with non-Steam identifiers, are
		/// ignored.
		/// </summary>
		private void ExtensionManagerOnModSynchronized(object sender, ModSynchronizedArgs e)
		{
			SteamAddonIdentifier steamAddonIdentifier = e.Extension.Identifier as SteamAddonIdentifier;
			if (steamAddonIdentifier != null && this._completionSources.ContainsKey(steamAddonIdentifier.PublishId) && e.Extension.IsInstalled)
			{
				this._completionSources[steamAddonIdentifier.PublishId].TrySetResult(true);
				WaitScreenItemViewModel waitScreenItemViewModel = this.Items.FirstOrDefault<WaitScreenItemViewModel>((WaitScreenItemViewModel t) => t.PublishedId == steamAddonIdentifier.PublishId);
				if (waitScreenItemViewModel != null)
				{
					this._uiContext.Invoke(delegate
					{
						waitScreenItemViewModel.Status = WaitScreenItemStatus.Installed;
					});
				}
			}
		}

		/// <summary>
		/// Finishes when every tracked source has completed, or immediately if none are tracked. A
		/// cancelled source makes it throw TaskCanceledException.
		/// </summary>
		public async Task WaitAsync()
		{
			await Task.WhenAll(from t in this._completionSources
			select t.Value.Task);
		}

		public async Task<bool> SubscribeAsync(IList<ServerModsListItemViewModel> requiredItems, IList<ServerModsListItemViewModel> additionalItems, IList<ServerModsListItemViewModel> unsupportedItems, ILauncherSteamFacade steamFacade)
		{
			// One 20-second timeout is shared by all the subscribe calls below. When it fires, the
			// resulting TaskCanceledException is turned into a false result.
			var cts = new CancellationTokenSource(TimeSpan.FromSeconds(20.0));
			List<SubscribeAndLoadAction> actions = requiredItems.Concat(additionalItems).Select((ServerModsListItemViewModel t) => t.CurrentAction)
				.OfType<SubscribeAndLoadAction>().ToList();
			// Library loads count only when they have an extension with a Steam identifier,
			// gathered across the required, additional and unsupported lists.
			List<LoadFromLibraryAction> actions2 = requiredItems.Concat(additionalItems).Concat(unsupportedItems).Select((ServerModsListItemViewModel t) => t.CurrentAction)
				.OfType<LoadFromLibraryAction>().ToList()
				.Where((LoadFromLibraryAction t) => t.Extension != null && t.Extension.Identifier is SteamAddonIdentifier).ToList();
			// Duplicates are removed by SteamId first, because ToDictionary would throw on a
			// repeated key.
			var dictionary = Enumerable.Distinct<SubscribeAndLoadAction>(actions, new WaitScreen.SubscribeAndLoadActionByIdEqualityComparer()).ToDictionary((SubscribeAndLoadAction t) => t.SteamId, (SubscribeAndLoadAction t) => t.DisplayName);
			IEnumerable<LoadFromLibraryAction> enumerable = Enumerable.Where(actions2, (LoadFromLibraryAction t) => t.Extension != null && !t.Extension.IsInstalled && t.Extension.Identifier is Launcher.Extensions.Models.SteamAddonIdentifier);
			foreach (LoadFromLibraryAction loadFromLibraryAction in enumerable)
			{
				ulong publishId = (loadFromLibraryAction.Extension.Identifier as SteamAddonIdentifier).PublishId;
				// Library ids are added only if absent, so a SubscribeAndLoad name wins. Subscribe
				// id 5 "A" plus uninstalled library ids 5 "A2" and 7 "B" give {5: "A", 7: "B"}.
				if (!dictionary.ContainsKey(publishId))
				{
					dictionary.Add(publishId, loadFromLibraryAction.Extension.DisplayName);
				}
			}
			// Each source carries its id-name pair as its AsyncState.
			this._completionSources = Enumerable.ToDictionary<KeyValuePair<ulong, string>, ulong, TaskCompletionSource<object>>(dictionary, (KeyValuePair<ulong, string> t) => t.Key, (KeyValuePair<ulong, string> t) => new TaskCompletionSource<object>(t));
			List<WaitScreenItemViewModel> temp = new List<WaitScreenItemViewModel>(dictionary.Select(delegate(KeyValuePair<ulong, string> modPair)
			{
				KeyValuePair<ulong, string> keyValuePair = modPair;
				KeyValuePair<ulong, string> keyValuePair2 = modPair;
				return new WaitScreenItemViewModel
				{
					PublishedId = keyValuePair.Key,
					ModName = keyValuePair2.Value
				};
			}));
			// Mods already installed locally are completed at once, and their rows are marked
			// Installed before the rows are published. WaitAsync therefore does not wait on them,
			// and they do not appear pending at first.
			using (IEnumerator<KeyValuePair<ulong, TaskCompletionSource<object>>> enumerator3 = this._completionSources.GetEnumerator())
			{
				while (enumerator3.MoveNext())
				{
					KeyValuePair<ulong, TaskCompletionSource<object>> pair = enumerator3.Current;
					foreach (ExtensionInfo extensionInfo in this._extensionManager.ObservableExtensions)
					{
						if (extensionInfo.Identifier.Equals(new SteamAddonIdentifier(pair.Key)) && extensionInfo.IsInstalled)
						{
							pair.Value.TrySetResult(true);
							WaitScreenItemViewModel waitScreenItemViewModel = temp.Find((WaitScreenItemViewModel t) => t.PublishedId == pair.Key);
							if (waitScreenItemViewModel != null)
							{
								waitScreenItemViewModel.Status = WaitScreenItemStatus.Installed;
							}
						}
					}
				}
			}
			// Rows reach the bound Items collection only on the UI context.
			this._uiContext.Invoke(delegate
			{
				this.Items.SetRange(temp);
			});
			try
			{
				// Only SubscribeAndLoad actions are subscribed; library entries are waited on but
				// not subscribed here. A single false result from any call makes the method return
				// false.
				bool[] results = await Task.WhenAll((from t in actions
					select new
					{
						t = t,
						subscribeTask = steamFacade.SubscribeAsync(t.SteamId, cts.Token)
					} into z
					select Tuple.Create(z.subscribeTask, z.t)).ToArray().Select((Tuple<Task<bool>, SubscribeAndLoadAction> t) => t.Item1));
				if (results.Contains(false))
				{
					return false;
				}
			}
			catch (TaskCanceledException)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Compares by SteamId only, treats two nulls as equal, and hashes null to 0. It is used by
		/// the Distinct call in SubscribeAsync.
		/// </summary>
		private class SubscribeAndLoadActionByIdEqualityComparer : IEqualityComparer<SubscribeAndLoadAction>
		{
			public bool Equals(SubscribeAndLoadAction x, SubscribeAndLoadAction y)
			{
				if (object.ReferenceEquals(x, y))
				{
					return true;
				}
				if (x == null || y == null)
				{
					return false;
				}
				return x.SteamId == y.SteamId;
			}

			public int GetHashCode(SubscribeAndLoadAction obj)
			{
				if (obj != null)
				{
					return obj.SteamId.GetHashCode();
				}
				return 0;
			}
		}
	}

    /// <summary>
    /// Row for one mod on the waiting screen. Each setter passes its property name to SetValue as a
    /// literal string, so renaming a property means changing that string too.
    /// </summary>
    public class WaitScreenItemViewModel : SharedResources.Mvvm.ViewModel
	{
		private string _modName;

		private WaitScreenItemStatus _status;

		private ulong _publishedId;

		private bool _isProgressIndeterminate;

		private bool _isProgressVisible;

		private double _progress;

        public void SetProgress(double progress)
		{
			this.Progress = progress;
			// The bar shows only for values strictly between 0 and 99.9: 50 shows it, while 0,
			// 99.95 and 100 hide it.
			this.IsProgressVisible = (progress > 0.0 && progress < 99.9);
		}

		public double Progress
		{
			get
			{
				return this._progress;
			}
			set
			{
                SetValue(ref this._progress, value, "Progress");
			}
		}

		public bool IsProgressVisible
		{
			get
			{
				return this._isProgressVisible;
			}
			set
			{
                SetValue(ref this._isProgressVisible, value, "IsProgressVisible");
			}
		}

		public bool IsProgressIndeterminate
		{
			get
			{
				return this._isProgressIndeterminate;
			}
			set
			{
                SetValue(ref this._isProgressIndeterminate, value, "IsProgressIndeterminate");
			}
		}

		public ulong PublishedId
		{
			get
			{
				return this._publishedId;
			}
			set
			{
                SetValue(ref this._publishedId, value, "PublishedId");
			}
		}

		public string ModName
		{
			get
			{
				return this._modName;
			}
			set
			{
                SetValue(ref this._modName, value, "ModName");
			}
		}

		public WaitScreenItemStatus Status
		{
			get
			{
				return this._status;
			}
			set
			{
                SetValue(ref this._status, value, "Status");
			}
		}
	}
}
