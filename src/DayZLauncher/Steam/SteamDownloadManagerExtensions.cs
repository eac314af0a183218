/*
 * Builds local folder paths for a Steam addon from its item name. The name becomes a folder name
 * prefixed with '@', with the characters from Path.GetInvalidFileNameChars passed to ReplaceAll
 * with '-', every '..' removed and trailing dots trimmed. CombineSteamAddonDownloadPath places an
 * Addons folder under that mod folder inside dayzPath; CombineDirSteamAddonDownloadPath stops at
 * the mod folder.
 */
using System;
using System.IO;
using Utils;


namespace Launcher.Steam
{
    internal static class SteamDownloadManagerExtensions
    {
        private static readonly char[] PathSeparatorChars = Path.GetInvalidFileNameChars();
        private static readonly char[] CharsForbiddenOnEnd = new[] {'.'};


        public static string CombineSteamAddonDownloadPath([NotNull] this string itemName, [NotNull] string dayzPath)
        {
            if (itemName == null)
                throw new ArgumentNullException("itemName");
            if (dayzPath == null)
                throw new ArgumentNullException("dayzPath");

            string modName = GetModFolderName(itemName);

            return Path.Combine(dayzPath, modName, "Addons");
        }

        public static string GetModFolderName(string itemName)
        {
            var modName = itemName;

            // The '..' removal runs after the '@' is added, and the trim runs last. For example
            // 'a..b.' becomes '@a..b.', then '@ab.', then '@ab'.
            return ("@" + modName.ReplaceAll(PathSeparatorChars, '-')).Replace("..", "").TrimEnd(CharsForbiddenOnEnd);
        }

        public static string CombineDirSteamAddonDownloadPath([NotNull] this string itemName, [NotNull] string dayzPath)
        {
            if (itemName == null)
                throw new ArgumentNullException("itemName");
            if (dayzPath == null)
                throw new ArgumentNullException("dayzPath");

            string modName = GetModFolderName(itemName);

            return Path.Combine(dayzPath, modName);
        }
    }
}
