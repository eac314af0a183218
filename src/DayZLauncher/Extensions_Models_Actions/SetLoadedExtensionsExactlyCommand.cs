/*
 * Carries the same payload as SetLoadedExtensionsCommand, and the two commands are told apart only
 * by their type.
 */
using System.Collections.Generic;

using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
	internal class SetLoadedExtensionsExactlyCommand : LoadedExtensionCommand, IOverrideCommand
	{
		public IList<IAddonIdentifier> Extensions { get; private set; }

		public SetLoadedExtensionsExactlyCommand(IList<IAddonIdentifier> extensions)
		{
			Extensions = extensions;
		}
	}
}
