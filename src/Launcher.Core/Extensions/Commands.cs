/*
 * Event data carrying one loaded-extension command, set at construction and replaceable afterward.
 */
using System;

namespace Launcher.Extensions
{
	public class LoadOrderCommandEventArgs : EventArgs
	{
		public LoadedExtensionCommand Command { get; set; }
		public LoadOrderCommandEventArgs(LoadedExtensionCommand command)
		{
			this.Command = command;
		}
	}
}
