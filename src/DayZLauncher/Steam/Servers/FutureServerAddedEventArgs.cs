/*
 * Event data holding one IServerInfo, set once by the constructor.
 */
using System;

namespace Launcher.Steam.Servers {
	public class FutureServerAddedEventArgs : EventArgs {
		public IServerInfo Server { get; private set; }

		public FutureServerAddedEventArgs(IServerInfo server) {
			Server = server;
		}
	}
}
