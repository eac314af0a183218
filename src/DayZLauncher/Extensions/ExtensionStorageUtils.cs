/*
 * Event data for a repair request; the constructor accepts an extension but stores nothing.
 */
using System;

namespace Launcher.Extensions
{
	public class RepairEventArgs : EventArgs
	{
		public RepairEventArgs(Models.ExtensionInfo extension)
		{
			
		}
	}
}
