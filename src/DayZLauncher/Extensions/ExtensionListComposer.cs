/*
 * Keeps one extension list merged from the extensions of every registered storage, and rebuilds it
 * on a long-running background task each time a request sets the auto-reset event. Start must be
 * called to launch the loop. Shutdown and Dispose cancel the token, but the loop checks it only
 * after it wakes, so cancellation takes effect at the next request. Each pass synchronizes a
 * snapshot with the storages' extensions, subscribes to added items and unsubscribes from removed
 * ones, and replaces the collection. It then reports Add and Remove through Execute.Context and
 * raises Composed. A dependency change on any subscribed extension queues another pass.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Launcher.Extensions.Models;
using Utils;
using Utils.Collections;
using Utils.Presentation;

namespace Launcher.Extensions
{
	using Utils;

	using log4net;

	internal class ExtensionListComposer : IDisposable
	{
		#region Fields
		
		private ExtensionsCollection _extensions = new ExtensionsCollection();
		private readonly IExtensionStorageRegistry _extensionStorageRegistry;
		/// <summary>
		/// Auto-reset, so several Set calls made before the worker wakes collapse into a single
		/// composition pass.
		/// </summary>
		private readonly AutoResetEvent _compositionRequestEvent = new AutoResetEvent(false);
		/// <summary>
		/// Built in the constructor but not run until Start is called.
		/// </summary>
		private readonly Task _listCompositionTask;
		private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
		private CancellationToken _cancellationToken;

		private static readonly ILog Logger = LogManager.GetLogger(typeof(ExtensionManager));
		#endregion

		#region Events

		public event NotifyCollectionChangedEventHandler ExtensionsListChanged;

		public event EventHandler<ExtensionPropertyChangedEventArgs> ExtensionPropertyHasChanged;

		public event EventHandler<SynchronizationResultEventArgs> Composed;
		#endregion

		public ExtensionsCollection Extensions
		{
			get { return _extensions; }
		}

		public ExtensionListComposer(IExtensionStorageRegistry extensionStorageRegistry)
		{
			_extensionStorageRegistry = extensionStorageRegistry;
			_cancellationToken = _cancellationTokenSource.Token;

			_listCompositionTask = new Task(ComposeBody, _cancellationToken,
											TaskCreationOptions.LongRunning);
		}

		public void Start()
		{
			_listCompositionTask.Start();
		}

		public void Shutdown()
		{
			_cancellationTokenSource.Cancel();
		}

		private void ComposeBody()
		{
			// WaitOne has no timeout, so it returns true on each signal; the loop ends only
			// through the cancellation checks below.
			while (_compositionRequestEvent.WaitOne())
			{
				if (_cancellationToken.IsCancellationRequested) { return; }
				try
				{
					var result = ComposeBodyIteration();
					if (_cancellationToken.IsCancellationRequested) { break; }
				}
				catch (Exception e)
				{
					Logger.Error(e);
				}
			}
		}

		private void OnExtensionsListChanged(NotifyCollectionChangedEventArgs e)
		{
			NotifyCollectionChangedEventHandler handler = ExtensionsListChanged;
			if (handler != null) handler(this, e);
		}

		private bool ComposeBodyIteration()
		{
			Logger.Debug("Compose start");
			bool hasChanges = false;
			SynchronizationResult<ExtensionInfo> result;
			// Raw collection notifications stay suppressed during the merge; listeners get the
			// explicit Add and Remove events raised below instead.
			_extensions.SuppressNotifications();
			lock (_extensions)
			{
				result = CombineExtensionsFromStorages();
				hasChanges |= result.HasChanges;
			}
			Logger.Debug("Compose loaded list updated");
			if (hasChanges)
			{
				// Both events go through Execute.Context.Invoke in one delegate, Add first and
				// then Remove, each carrying the full item list.
				Utils.Presentation.Execute.Context.Invoke(
					() =>
						{
							if (result.Added != null && result.Added.Any())
							{
								OnExtensionsListChanged(new NotifyCollectionChangedEventArgs(
																NotifyCollectionChangedAction.Add,
																result.Added.ToList()));
							}

							if (result.Removed != null && result.Removed.Any())
							{
								OnExtensionsListChanged(new NotifyCollectionChangedEventArgs(
																NotifyCollectionChangedAction.
																	Remove,
																result.Removed.ToList()));
							}
						});

				// Composed is raised only when something changed, after the Invoke call returns,
				// and on this worker thread.
				EventHandleExtensions.Raise(Composed, this,
												new SynchronizationResultEventArgs(result));
			}
			_extensions.ResumeNotifications();
			
			Logger.Info("End compose");
			return hasChanges;
		}

		private SynchronizationResult<ExtensionInfo> CombineExtensionsFromStorages()
		{
			SynchronizationResult<ExtensionInfo> result = null;
			try
			{
				// The snapshot list goes to Synchronize and is then used to build the new
				// collection, so whatever Synchronize leaves in it becomes the visible list.
				var localExtensions = _extensions.ToSyncArray().ToList();
				var remoteExtensions = new List<ExtensionInfo>(
					_extensionStorageRegistry.EnumerateStores().SelectMany(t => (t.Extensions)));

				// UpdateExtension copies remote data into a matched local item; the two comparers
				// are passed as the data and identity comparers.
				result = CollectionUtils.Synchronize(localExtensions, remoteExtensions,
														   UpdateExtension,
														   new ExtensionDataEqualityComparer(),
														   new ExtensionIdentityComparer());

				// Added items are hooked so that their dependency changes request a new pass and
				// their property changes are forwarded; removed items are unhooked so they stop
				// doing either.
				foreach (var addedExtension in result.Added)
				{
					addedExtension.DependenciesHasChanged += ExtensionInfoOnDependenciesHasChanged;
					addedExtension.PropertyChanged += ExtensionInfoOnPropertyChanged;
				}
				foreach (var removedExtension in result.Removed)
				{
					removedExtension.DependenciesHasChanged -= ExtensionInfoOnDependenciesHasChanged;
					removedExtension.PropertyChanged -= ExtensionInfoOnPropertyChanged;
				}

				_extensions = new ExtensionsCollection(localExtensions);
			}
			catch (Exception e)
			{
				Logger.Warn(e);
			}
			// On failure this returns a fresh default result rather than null, so the caller can
			// always read HasChanges.
			return result ?? new SynchronizationResult<ExtensionInfo>();
		}

		private void ExtensionInfoOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			EventHandleExtensions.Raise(ExtensionPropertyHasChanged, this,
									 new ExtensionPropertyChangedEventArgs((ExtensionInfo)sender, e.PropertyName));
		}

		private void ExtensionInfoOnDependenciesHasChanged(object sender, EventArgs e)
		{
			RequestListCompose();
		}

		public void RequestListCompose()
		{
			Logger.Debug("Compose list requested");
			_compositionRequestEvent.Set();
		}

		private static void UpdateExtension(ExtensionInfo arg1, ExtensionInfo arg2)
		{
			arg1.CopyFrom(arg2);
		}

		public void Dispose()
		{
			Shutdown();
		}

		/// <summary>
		/// Removes at once under the lock and raises Remove on the calling thread, then queues a
		/// pass so the list is reconciled with the storages again.
		/// </summary>
		public void Remove(ExtensionInfo extension)
		{
			lock (_extensions)
			{
				if (_extensions.Contains(extension))
				{
					_extensions.Remove(extension);
					OnExtensionsListChanged(
						new NotifyCollectionChangedEventArgs(
							NotifyCollectionChangedAction.Remove,
							new[] { extension }));
					RequestListCompose();
				}
			}
		}
	}
}
