/*
 * Wraps a SynchronizationResult of extensions in the generic EventArgs base and adds no members of
 * its own.
 */
using Launcher.Extensions.Models;

using Utils;
using Utils.Collections;

namespace Launcher.Extensions
{
	public class SynchronizationResultEventArgs : EventArgs<SynchronizationResult<ExtensionInfo>>
	{
		public SynchronizationResultEventArgs(SynchronizationResult<ExtensionInfo> input)
			: base(input)
		{
		}
	}
}
