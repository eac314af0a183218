/*
 * Extensions that unpack higher-level objects into the identifiers the Steam facade's calls take,
 * after checking the arguments.
 */
namespace Launcher.Steam
{
    using System;

    using Launcher.Extensions;
    using Launcher.Extensions.Models;

    using Utils;

    public static class LauncherSteamFacadeExtensions
    {
        public static void Unsubscribe([NotNull] this ILauncherSteamFacade steamFacade, ExtensionInfo extension)
        {
            if (steamFacade == null)
            {
                throw new ArgumentNullException(nameof(steamFacade));
            }

            if (extension == null)
            {
                throw new ArgumentNullException(nameof(extension));
            }

            // Only extensions whose StorageInfo is a SteamStorageInfo carry a published id; any
            // other storage type, or none, fails with ArgumentException before the facade is
            // called.
            if (!(extension.StorageInfo is SteamStorageInfo))
            {
                throw new ArgumentException("Extension is has no Steam storage data.", nameof(extension));
            }

            steamFacade.UnsubscribeById(((SteamStorageInfo)extension.StorageInfo).PublishedId);
        }

        public static void StartDownloadByIdentity([NotNull] this ILauncherSteamFacade steamFacade, [NotNull] SteamFileIdentity identity, [NotNull] string path)
        {
            if (steamFacade == null)
            {
                throw new ArgumentNullException(nameof(steamFacade));
            }

            if (identity == null)
            {
                throw new ArgumentNullException(nameof(identity));
            }

            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            // The identity is split into its file handle and published id, which are passed
            // together with the destination path.
            steamFacade.StartDownloadByHandle(identity.FileHandle, identity.PublishedId, path);
        }
    }
}
