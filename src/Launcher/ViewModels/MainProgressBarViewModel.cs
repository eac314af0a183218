/*
 * Works out one status for the main window's bar from Steam's download progress, the status of
 * every loaded and available mod, and the launcher's Steam and first-time-init flags. Changes come
 * in from the download status and from the launcher's PropertyChanged events, and, once
 * AttachExtensionManager has run, from the extension manager's events. Each of them goes through
 * InvokeUpdate, which runs Update on the UI context when there is one. Update takes the first case
 * that holds in a fixed priority order and then writes progress, status and kind together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Launcher.Components;
using Launcher.Extensions;
using Launcher.Steam;
using SharedResources.Mvvm;
using Utils.Presentation;

namespace Launcher.ViewModels
{
	/// <summary>
	/// The main window's status bar: what the launcher is doing with the mods (Steam downloads, queued, corrupted) and
	/// whether the game is ready to play.
	/// </summary>
	internal class MainProgressBarViewModel : ViewModel, IMainProgressBarViewModel
	{
		/// <summary>
		/// The summary kind that Update picks; Ready also covers Steam being offline or not
		/// running, which differ only in the text.
		/// </summary>
		public enum StatusKind
		{
			Ready,
			Busy,
			Waiting,
			Corrupted
		}

		private readonly LauncherViewModel _launcherViewModel;
		private readonly ISteamExtensionStorage _steamExtensionStorage;
		private readonly ISteamUgcDownloadStatus _downloadStatus;
		/// <summary>
		/// Starts with an empty text so Status is not null before the first Update.
		/// </summary>
		private IProgressBarStatus _status = new StringModStatus("");
		private double _currentProgress;
		private StatusKind _summaryStatusKind;
		/// <summary>
		/// Set on the first successful attach so that a later call doesn't subscribe the handlers a
		/// second time.
		/// </summary>
		private bool _isExtensionManagerAttached;

		public MainProgressBarViewModel(LauncherViewModel launcherViewModel, ISteamExtensionStorage steamExtensionStorage, ISteamUgcDownloadStatus downloadStatus)
		{
			_launcherViewModel = launcherViewModel;
			_steamExtensionStorage = steamExtensionStorage;
			_downloadStatus = downloadStatus;
			_downloadStatus.PropertyChanged += OnSourceChanged;
			_launcherViewModel.PropertyChanged += OnSourceChanged;
		}

		public IProgressBarStatus Status {
			get { return _status; }
			private set { SetValue(ref _status, value, "Status"); }
		}

		public double CurrentProgress {
			get { return _currentProgress; }
			private set { SetValue(ref _currentProgress, value, "CurrentProgress"); }
		}

		public StatusKind SummaryStatusKind {
			get { return _summaryStatusKind; }
			private set { SetValue(ref _summaryStatusKind, value, "SummaryStatusKind"); }
		}

		/// <summary>
		/// Returns without effect while the launcher has no extension manager, so it can be called
		/// again later; after subscribing it updates at once to show the current mods.
		/// </summary>
		public void AttachExtensionManager()
		{
			var extensionManager = _launcherViewModel.ExtensionManager;
			if (extensionManager == null || _isExtensionManagerAttached)
				return;
			_isExtensionManagerAttached = true;
			extensionManager.ExtensionPropertyHasChanged += delegate { InvokeUpdate(); };
			extensionManager.ExtensionsListChanged += delegate { InvokeUpdate(); };
			InvokeUpdate();
		}

		private void OnSourceChanged(object sender, PropertyChangedEventArgs e)
		{
			// Of the launcher's property changes only these four names trigger an update, while
			// every change of the download status does.
			if (sender == _launcherViewModel && e.PropertyName != "IsSteamOnline" && e.PropertyName != "IsSteamRunning"
				&& e.PropertyName != "FirstTimeInitInProgress" && e.PropertyName != "IsExtensionManagementInitialized")
				return;
			InvokeUpdate();
		}

		/// <summary>Recomputes the status on the UI thread (the sources change on any thread).</summary>
		public void InvokeUpdate()
		{
			// Without a UI context, Update runs synchronously on the calling thread.
			var uiContext = Execute.Context;
			if (uiContext != null)
				uiContext.InvokeAsync(Update);
			else
				Update();
		}

		private void Update()
		{
			// Statuses of both the Loaded and Available lists; the list stays empty while the
			// management view model doesn't exist, and then only the download and launcher flags
			// decide.
			var mods = _launcherViewModel.ExtensionManagementViewModel == null
				? new List<ModStatus>()
				: _launcherViewModel.ExtensionManagementViewModel.Loaded.ToList()
					.Concat(_launcherViewModel.ExtensionManagementViewModel.Available.ToList())
					.Select(t => t.ModStatus).ToList();

			double progress = 0;
			StatusKind kind;
			string text;
			// The checks are ordered by priority: a running download beats a corrupted mod, which
			// beats queued or update-available, then queued-listed, then a busy mod, then
			// first-time init, and only when none of them hold is the bar Ready.
			if (_downloadStatus.IsDownloading)
			{
				kind = StatusKind.Busy;
				// A percentage of bytes: 30 MB of 120 MB gives 25.0; with TotalBytes 0 it stays 0
				// instead of dividing by zero.
				progress = _downloadStatus.TotalBytes > 0 ? 100.0 * _downloadStatus.DownloadedBytes / _downloadStatus.TotalBytes : 0;
				text = string.IsNullOrEmpty(_downloadStatus.DisplayName) ? Strings.PBUpdating : string.Format(Strings.PBUpdatingName, _downloadStatus.DisplayName);
			}
			else if (mods.Contains(ModStatus.Corrupted))
			{
				kind = StatusKind.Corrupted;
				text = Strings.ModStatus_Label_Corrupted;
			}
			else if (mods.Any(t => t == ModStatus.InstallationQueued || t == ModStatus.UpdateAvailable))
			{
				kind = StatusKind.Waiting;
				text = Strings.PBWaitingForSteamToDownloadMods;
			}
			else if (mods.Contains(ModStatus.InstallationQueuedListed))
			{
				kind = StatusKind.Waiting;
				text = Strings.PBWaitingForSteamToDownloadMods_Listed;
			}
			else if (mods.Contains(ModStatus.Busy))
			{
				kind = StatusKind.Busy;
				text = Strings.PBWorking;
			}
			else if (_launcherViewModel.FirstTimeInitInProgress)
			{
				kind = StatusKind.Busy;
				text = Strings.PBLoadingData;
			}
			else
			{
				kind = StatusKind.Ready;
				// "Not running" is checked before "offline", and "mods are up to date" is shown
				// only when Steam's storage holds at least one extension.
				text = !_launcherViewModel.IsSteamRunning ? Strings.PBSteamClientIsNotRunning
					: !_launcherViewModel.IsSteamOnline ? Strings.PBSteamClientIsOffline
					: _steamExtensionStorage.Extensions.Any() ? Strings.PBModsAreUpToDate
					: Strings.PBReadyToPlaySteamIsOnline;
			}

			// Progress is 0 in every case except a download, so the bar drops back once a download
			// ends.
			CurrentProgress = progress;
			Status = new StringModStatus(text) { Progress = progress };
			SummaryStatusKind = kind;
		}
	}
}
