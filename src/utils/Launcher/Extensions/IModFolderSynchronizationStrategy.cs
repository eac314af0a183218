/*
 * Strategy that checks an extension against the folder Steam installed it to and synchronizes it;
 * both methods return a bool.
 */
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    public interface IModFolderSynchronizationStrategy
    {
        bool DetectChanges(ExtensionInfo extension, string installDirectoryBySteam);
        bool SynchronizeMod(ExtensionInfo extension, string installDirectoryBySteam);
    }
}
