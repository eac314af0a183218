/*
 * Event data carrying one published id, fixed at construction; ToString delegates to
 * Dumper.DumpObject.
 */
using System;

namespace Launcher.Steam {
	public class UgcItemDownloadCompleteEventArgs : EventArgs {

		public ulong PublishedId { get; private set; }

		public UgcItemDownloadCompleteEventArgs(ulong publishedId) {
			PublishedId = publishedId;
		}

		public override string ToString() {
			return Dumper.DumpObject(this);
		}
	}
}
