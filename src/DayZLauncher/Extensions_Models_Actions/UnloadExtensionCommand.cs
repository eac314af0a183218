/*
 * Command carrying one ExtensionInfo, fixed at construction, plus the inherited completion source;
 * it has the same shape as LoadExtensionCommand.
 */
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
	internal class UnloadExtensionCommand : LoadedExtensionCommand
	{
		public ExtensionInfo Extension { get; private set; }

		public UnloadExtensionCommand(ExtensionInfo extension)
		{
			Extension = extension;
		}
	}
}
