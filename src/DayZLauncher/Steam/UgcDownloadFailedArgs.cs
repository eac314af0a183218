/*
 * Settable event data: an optional published id that may be null, plus an error code, a message
 * and a Steam error code; ToString delegates to Dumper.DumpObject.
 */
using System;

namespace Launcher.Steam {
	public class UgcDownloadFailedArgs : EventArgs {

		public uint? PublishedId { get; set; }

		public int ErrorCode { get; set; }

		public string ErrorMessage { get; set; }

		public int SteamErrorCode { get; set; }

		public UgcDownloadFailedArgs(uint? publishedId, int errorCode, string errorMessage, int steamErrorCode) {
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
