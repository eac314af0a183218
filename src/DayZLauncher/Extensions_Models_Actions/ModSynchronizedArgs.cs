/*
 * Event arguments carrying the one extension an event refers to; Extension can still be set after
 * construction.
 */
using System;

using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
	public class ModSynchronizedArgs : EventArgs
	{
		public ExtensionInfo Extension { get; set; }

		public ModSynchronizedArgs(ExtensionInfo extension)
		{
			Extension = extension;
		}
	}
}
