/*
 * Command carrying one ExtensionInfo, fixed at construction, plus the inherited completion source.
 */
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
	internal class LoadExtensionCommand : LoadedExtensionCommand
	{
		public ExtensionInfo Extension { get; private set; }

		public LoadExtensionCommand(ExtensionInfo extension)
		{
			Extension = extension;
		}
	}
}
