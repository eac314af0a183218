/*
 * Progress data: a published id, a DownloadProgressWrap and an ExtensionInfo.
 * SteamUgcDownloadStatus remembers Extension when Progress.Total is above zero, and only Extension
 * stays settable.
 */
using System;
using Launcher.Extensions.Models;
using SteamLayerWrap;

namespace Launcher.Steam {
	public class UgcDownloadProgressArgs : EventArgs {

		public ulong PublishedId { get; private set; }

		public DownloadProgressWrap Progress { get; private set; }
		public ExtensionInfo Extension { get; set; }

		public UgcDownloadProgressArgs(ulong publishedId, DownloadProgressWrap progress, ExtensionInfo extension) {
			PublishedId = publishedId;
			Progress = progress;
			Extension = extension;
		}

		public override string ToString() {
			return Dumper.DumpObject(this);
		}
	}
}
