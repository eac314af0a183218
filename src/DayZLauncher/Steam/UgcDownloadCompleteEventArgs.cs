/*
 * Event data with a published id and destination text, both fixed at construction; ToString
 * delegates to Dumper.DumpObject.
 */
using System;

namespace Launcher.Steam {
	public class UgcDownloadCompleteEventArgs : EventArgs {

		public ulong PublishedId { get; private set; }

		public string Destination { get; private set; }

		public UgcDownloadCompleteEventArgs(ulong publishedId, string destination) {
			Destination = destination;
			PublishedId = publishedId;
		}

		public override string ToString() {
			return Dumper.DumpObject(this);
		}
	}
}
