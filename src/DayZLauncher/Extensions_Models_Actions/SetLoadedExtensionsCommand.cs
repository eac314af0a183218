/*
 * Command carrying a list of addon identifiers; the list is stored by reference, so later changes
 * made by the caller show through.
 */
using System.Collections.Generic;

using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
	internal class SetLoadedExtensionsCommand : LoadedExtensionCommand, IOverrideCommand
	{
		public IList<IAddonIdentifier> Extensions { get; private set; }

		public SetLoadedExtensionsCommand(IList<IAddonIdentifier> extensions)
		{
			Extensions = extensions;
		}
	}
}
