/*
 * Event data carrying one read-only published id; ToString delegates to Dumper.DumpObject.
 */
using System;

namespace Launcher.Steam {
	public class UgcManualDownloadCompleteArgs : EventArgs {
		public ulong PublishedId { get; private set; }

		public UgcManualDownloadCompleteArgs(ulong publishedId) {
			PublishedId = publishedId;
		}

		public override string ToString() {
			return Dumper.DumpObject(this);
		}
	}
}
