/*
 * Settable event data: a published id and a destination path.
 */
using System;

namespace Launcher.Steam {
	public class UgcItemInstalledEventArgs : EventArgs {
		public ulong PublishedId { get; set; }

		public string DestinationPath { get; set; }
	}
}
