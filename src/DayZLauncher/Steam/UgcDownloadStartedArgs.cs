/*
 * Read-only event data carrying one published id; ToString delegates to Dumper.DumpObject.
 */
using System;

namespace Launcher.Steam {
	public class UgcDownloadStartedArgs : EventArgs {

		public ulong PublishedId { get; private set; }

		public UgcDownloadStartedArgs(ulong publishedId) {
			PublishedId = publishedId;
		}

		public override string ToString() {
			return Dumper.DumpObject(this);
		}
	}
}
