/*
 * Event data for one item: its published id plus the old and new UGCItemStateWrap values, all
 * fixed at construction.
 */
using System;
using SteamLayerWrap;

namespace Launcher.Steam {
	public class UgcItemStateChangedEventArgs : EventArgs {
		public UgcItemStateChangedEventArgs(ulong publishedId, UGCItemStateWrap oldState, UGCItemStateWrap newState) {
			PublishedId = publishedId;
			OldState = oldState;
			NewState = newState;
		}

		public ulong PublishedId { get; private set; }
		public UGCItemStateWrap OldState { get; private set; }
		public UGCItemStateWrap NewState { get; private set; }
	}
}
