/*
 * Failure data like UgcDownloadFailedArgs, but read-only after construction and with a required
 * 64-bit published id instead of an optional 32-bit one; ToString delegates to Dumper.DumpObject.
 */
using System;

namespace Launcher.Steam {
	public class UgcDownloadFailedEventArgs : EventArgs {

		public ulong PublishedId { get; private set; }

		public int ErrorCode { get; private set; }

		public string ErrorMessage { get; private set; }

		public int SteamErrorCode { get; private set; }

		public UgcDownloadFailedEventArgs(ulong publishedId, int errorCode, string errorMessage, int steamErrorCode) {
			PublishedId = publishedId;
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
			SteamErrorCode = steamErrorCode;
		}

		public override string ToString() {
			return Dumper.DumpObject(this);
		}
	}
}
