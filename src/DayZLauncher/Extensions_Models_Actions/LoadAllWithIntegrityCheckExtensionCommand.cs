/*
 * Command with no payload, told apart only by its type; it also implements IOverrideCommand.
 */
namespace Launcher.Extensions
{
	internal class LoadAllWithIntegrityCheckExtensionCommand : LoadedExtensionCommand, IOverrideCommand
	{
	}
}
