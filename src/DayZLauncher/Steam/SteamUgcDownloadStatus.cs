/*
 * Shows the Steam item now downloading as bindable properties: byte counts, percent, display name
 * and whether anything is downloading. The constructor subscribes to three manager events, and
 * Dispose removes them. Progress events remember the last extension that reported a nonzero total,
 * and a completion event with the same published id forgets it. Each Updated event runs
 * UpdateProperties on the UI context, which fills the properties for the remembered item from the
 * manager's list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using log4net;
using Utils;
using Utils.Threading;

namespace Launcher.Steam {
	internal class SteamUgcDownloadStatus : ISteamUgcDownloadStatus, INotifyPropertyChanged, IDisposable {
		private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
		private string _displayName;
		private ulong _downloadedBytes;
		private double _downloadProgress;
		private bool _isDownloading;
		private ulong _totalBytes;
		private readonly SteamUgcDownloadManager _manager;
		private readonly IContext _uiContext;
		public SteamExtensionStorage ExtensionStorage { get; set; }

		public SteamUgcDownloadStatus([NotNull]SteamUgcDownloadManager manager, [NotNull]IContext uiContext) {
			if(manager == null) {
				throw new ArgumentNullException("manager");
			}
			if(uiContext == null) {
				throw new ArgumentNullException("uiContext");
			}
			_manager = manager;
			_uiContext = uiContext;
			_manager.Updated += ManagerOnUpdated;
			_manager.UgcDownloadProgressChanged += ManagerOnUgcDownloadProgressChanged;
			_manager.UgcDownloadComplete += ManagerOnUgcDownloadComplete;
		}


		/// <summary>
		/// UpdateProperties reports bytes and a name only for this item, so while it is null those
		/// figures show zero.
		/// </summary>
		private ExtensionInfo _lastProgressingExtension;
		
		private void ManagerOnUgcDownloadComplete(object sender, UgcDownloadCompleteEventArgs e) {
			if(_lastProgressingExtension != null) {
				if(((SteamAddonIdentifier)_lastProgressingExtension.Identifier).PublishId == e.PublishedId) {
					_lastProgressingExtension = null;
				}
			}
		}

		private void ManagerOnUgcDownloadProgressChanged(object sender, UgcDownloadProgressArgs e) {
			// A report with a zero total doesn't replace the remembered extension.
			if (e.Progress.Total > 0) {
				_lastProgressingExtension = e.Extension;
			}
		}

		public double DownloadProgress {
			get {
				return _downloadProgress;
			}
			private set {
				if(value.Equals(_downloadProgress)) {
					return;
				}
				_downloadProgress = value;
				OnPropertyChanged();
			}
		}

		public void Dispose() {
			_manager.Updated -= ManagerOnUpdated;
			_manager.UgcDownloadProgressChanged -= ManagerOnUgcDownloadProgressChanged;
			_manager.UgcDownloadComplete -= ManagerOnUgcDownloadComplete;
		}

		public ulong TotalBytes {
			get {
				return _totalBytes;
			}
			private set {
				if(value == _totalBytes) {
					return;
				}
				_totalBytes = value;
				OnPropertyChanged();
			}
		}

		public ulong DownloadedBytes {
			get {
				return _downloadedBytes;
			}
			private set {
				if(value == _downloadedBytes) {
					return;
				}
				_downloadedBytes = value;
				OnPropertyChanged();
			}
		}

		public string DisplayName {
			get {
				return _displayName;
			}
			private set {
				if(value == _displayName) {
					return;
				}
				_displayName = value;
				OnPropertyChanged();
			}
		}

		public bool IsDownloading {
			get {
				return _isDownloading;
			}
			private set {
				if(value.Equals(_isDownloading)) {
					return;
				}
				_isDownloading = value;
				OnPropertyChanged();
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void ManagerOnUpdated(object sender, EventArgs eventArgs) {
			_uiContext.Invoke(UpdateProperties);
		}

		private void UpdateProperties() {
			// ToList copies the manager's list before filtering. IsDownloading is true when any
			// item is being downloaded, even if none matches the remembered extension.
			List<UgcItemStatus> subscribedItems = _manager.UgcItemsList.ToList().Where(t => t.IsBeingDownloaded).ToList();
			UgcItemStatus lastUpdateItemStatus = null;

			if (_lastProgressingExtension != null) {
				var identifier = _lastProgressingExtension.Identifier as SteamAddonIdentifier;
				if(identifier != null) {
					lastUpdateItemStatus = subscribedItems.FirstOrDefault(t => t.PublishedId == identifier.PublishId);
				}
			}
			
			
			IsDownloading = subscribedItems.Any();
			if(lastUpdateItemStatus != null) {
				DownloadedBytes = lastUpdateItemStatus.DownloadedSize;
				// An unknown total becomes 0, which makes DownloadProgress 0.
				TotalBytes = lastUpdateItemStatus.TotalSize ?? 0;
				if(ExtensionStorage != null) {
					// The name is found by published id; with no match or no ExtensionStorage, it
					// is empty.
					ExtensionInfo extensionInfo = ExtensionStorage.Extensions.FirstOrDefault(t => t.Identifier is SteamAddonIdentifier && ((SteamAddonIdentifier)t.Identifier).PublishId == lastUpdateItemStatus.PublishedId);
					DisplayName = extensionInfo == null ? "" : extensionInfo.DisplayName;
				} else {
					DisplayName = "";
				}
			} else {
				DownloadedBytes = 0;
				DisplayName = "";
				TotalBytes = 0;
			}
			// 250 of 1000 bytes gives 25.0; a zero total gives 0 instead of dividing by zero.
			DownloadProgress = TotalBytes > 0 ? (100.0 * ((double)DownloadedBytes / TotalBytes)) : 0;
		}

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null) {
			UpdateProperties();
			var handler = PropertyChanged;
			if(handler != null) {
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
