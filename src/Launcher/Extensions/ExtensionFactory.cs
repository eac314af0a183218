/*
 * Builds ModInfo extension records from two kinds of source. The two Steam overloads copy workshop
 * metadata into the record and into a SteamStorageInfo, and attach a lazily created preview image
 * when a cached image file exists. The local overload derives everything from a mod folder: name
 * and author from its mod.cpp, size and last-update date from the disk. It then sets the file
 * system object and runs an integrity check. The helpers catch file errors and fall back to
 * defaults instead of throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SteamLayerWrap;
using Utils;
using Utils.IO;
using log4net;

namespace Launcher.Extensions
{
    public static class ExtensionFactory
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
        
        /// <summary>
        /// Matches the first line containing author = "..." with an optional trailing semicolon,
        /// ignoring case. The greedy capture runs to the last quote on the line, so author = "Team
        /// X"; yields Team X.
        /// </summary>
        private static readonly Regex ModCppAuthorRegex = new Regex("author\\s*=\\s*\"(?<author>(.+))\"\\s*;?", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
        /// <summary>
        /// Same pattern for name. The match is not anchored, so it finds "name" followed by = and a
        /// quoted value anywhere in a line.
        /// </summary>
        private static readonly Regex ModCppNameRegex = new Regex("name\\s*=\\s*\"(?<name>(.+))\"\\s*;?", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Maps a SteamFileInfoWrap, whose TimeUpdated is a Unix timestamp in seconds, into a
        /// workshop ModInfo backed by a SteamStorageInfo.
        /// </summary>
        public static Launcher.Extensions.Models.ExtensionInfo CreateFromSteamFileInfo([NotNull] SteamFileInfoWrap info, [NotNull] string dayzPath)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info));

            if (dayzPath == null)
                throw new ArgumentNullException(nameof(dayzPath));

            var extensionInfo = new Launcher.Extensions.Models.ModInfo()
            {
                StorageInfo = new SteamStorageInfo()
            };

            // The published id becomes the identifier, which is how the manager and storages later
            // find this record.
            extensionInfo.Identifier = new Launcher.Extensions.Models.SteamAddonIdentifier(info.PublishedId);
            extensionInfo.IsAutomaticUpdateEnabled = true;
            extensionInfo.DisplayName = info.Title;
            extensionInfo.IsFileSystemObjectRequired = true;
            // Converts Unix seconds to a DateTime for display, while the storage info keeps the
            // raw value.
            extensionInfo.LastUpdateDate = ((double)info.TimeUpdated).FromUnixTime();
            extensionInfo.CanBeAutoupdated = false;
            extensionInfo.CanBeRepaired = true;
            extensionInfo.CanBeRemoved = true;
            // Child ids of the workshop item become this mod's dependencies.
            extensionInfo.SetDependencies(info.ChildrenIds);
            
            // A blank author leaves Author at its default.
            if (!string.IsNullOrWhiteSpace(info.Author))
                extensionInfo.Author = info.Author;

            // The configured URL format receives the published id as argument {0}.
            extensionInfo.Url = string.Format(Launcher.Configuration.Config.AddonWorkshopUrl, info.PublishedId);

            extensionInfo.Tag = Launcher.Extensions.Models.LauncherAddonTag.SteamWorkshop;

            // The cast holds because StorageInfo was set to a new SteamStorageInfo in the
            // initializer above.
            var ssi = (SteamStorageInfo)extensionInfo.StorageInfo;

            ssi.FileHandle = info.FileHandle;
            ssi.FileSystemSize = info.FileSize;
            ssi.LastUpdate = info.TimeUpdated;
            ssi.PreviewImageFileHandle = info.PrevfileHandle;
            ssi.PublishedId = info.PublishedId;
            ssi.DisplayName = info.Title;
            ssi.LegacyFileName = info.Filename;
            ssi.IsUgcContent = !info.IsLegacyItem;

            if (ssi.CachedPreviewImage != null)
            {
                // Refresh so that Exists reports the current state of the cached image file.
                ssi.CachedPreviewImage.Refresh();

                // The Lazy defers decoding the image until PreviewImage is first read; when no
                // cached file exists, PreviewImage is not set.
                if (ssi.CachedPreviewImage.Exists)
                    extensionInfo.PreviewImage = new System.Lazy<System.Windows.Media.ImageSource>(() =>
                    {
                        return BitmapImageHelper.CreateImageSource(ssi.CachedPreviewImage.FullName, null, null);
                    });
            }

            extensionInfo.IsFresh = true;

            return extensionInfo;
        }

        /// <summary>
        /// Same mapping as the overload above, but here TimeUpdated is already a DateTime. It is
        /// used directly for the record and converted back to Unix seconds for the storage info.
        /// </summary>
        public static Launcher.Extensions.Models.ExtensionInfo CreateFromSteamFileInfo([NotNull] Launcher.Steam.SteamFileInfo info, [NotNull] string dayzPath)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info));

            if (dayzPath == null)
                throw new ArgumentNullException(nameof(dayzPath));

            var extensionInfo = new Launcher.Extensions.Models.ModInfo()
            {
                StorageInfo = new SteamStorageInfo()
            };

            extensionInfo.Identifier = new Launcher.Extensions.Models.SteamAddonIdentifier(info.PublishedId);
            extensionInfo.IsAutomaticUpdateEnabled = true;
            extensionInfo.DisplayName = info.Title;
            extensionInfo.IsFileSystemObjectRequired = true;
            extensionInfo.LastUpdateDate = info.TimeUpdated;
            extensionInfo.CanBeAutoupdated = false;
            extensionInfo.CanBeRepaired = true;
            extensionInfo.CanBeRemoved = true;
            extensionInfo.SetDependencies(info.ChildrenIds);
            
            if (!string.IsNullOrWhiteSpace(info.Author))
                extensionInfo.Author = info.Author;

            extensionInfo.Url = string.Format(Launcher.Configuration.Config.AddonWorkshopUrl, info.PublishedId);

            extensionInfo.Tag = Launcher.Extensions.Models.LauncherAddonTag.SteamWorkshop;

            var ssi = (SteamStorageInfo)extensionInfo.StorageInfo;

            ssi.FileHandle = info.FileHandle;
            ssi.FileSystemSize = info.FileSize;
            // The cast to uint stores seconds since the Unix epoch, matching what the other
            // overload copies straight from the wrapper.
            ssi.LastUpdate = (uint)info.TimeUpdated.ToUnixTime();
            ssi.PreviewImageFileHandle = info.PreviewFileHandle;
            ssi.PublishedId = info.PublishedId;
            ssi.DisplayName = info.Title;
            ssi.LegacyFileName = info.Filename;
            // The UGC flag is the inverse of the legacy-item flag.
            ssi.IsUgcContent = !info.IsLegacyWorkshopItem;

            if (ssi.CachedPreviewImage != null)
            {
                ssi.CachedPreviewImage.Refresh();

                if (ssi.CachedPreviewImage.Exists)
                    extensionInfo.PreviewImage = new System.Lazy<System.Windows.Media.ImageSource>(() =>
                    {
                        return BitmapImageHelper.CreateImageSource(ssi.CachedPreviewImage.FullName, null, null);
                    });
            }

            extensionInfo.IsFresh = true;

            return extensionInfo;
        }

        /// <summary>
        /// Builds an installed, ready local mod from a folder. Size, date, name and author are each
        /// read from the disk here, and the folder is read twice for the name.
        /// </summary>
        public static Launcher.Extensions.Models.ExtensionInfo CreateFromLocalModFolder([NotNull] CustomModDescriptor customModDescriptor)
        {
            if (customModDescriptor == null)
                throw new ArgumentNullException(nameof(customModDescriptor));

            var mod = new Launcher.Extensions.Models.ModInfo
            {
                Identifier = new Launcher.Extensions.Models.LocalAddonIdentifier(customModDescriptor.ModFolderPath),
                FileSystemSpaceRequired = CalculateModSize(customModDescriptor),
                LastUpdateDate = CalculateModLastUpdateDate(customModDescriptor),
                IsAutomaticUpdateEnabled = false,
                DisplayName = GetModNameFromPath(customModDescriptor.ModFolderPath),
                ModMetadataName = GetModNameFromPath(customModDescriptor.ModFolderPath),
                Author = GetAuthorNameFromModCpp(customModDescriptor.ModFolderPath),
                CanBeAutoupdated = false,
                IsInstalled = true,
                IsReady = true,
                Tag = Launcher.Extensions.Models.LauncherAddonTag.Local
            };

            // Attaches the folder as the record's file system object before the integrity check
            // runs.
            mod.SetFileSystemObject(customModDescriptor.ModFolderPath);
            // A fresh checker is created for every call and its result is marked on the mod.
            ModIntegrityCheckerExtensions.CheckAndMark(new ModIntegrityChecker(), mod);

            return mod;
        }

        /// <summary>
        /// Returns the first author value found in the folder's mod.cpp. It returns null when the
        /// folder or mod.cpp is missing, when no line matches, or when reading fails.
        /// </summary>
        private static string GetAuthorNameFromModCpp(string path)
        {
            try
            {
                string modCppPath = Path.Combine(path, "mod.cpp");

                if (Directory.Exists(path) && File.Exists(modCppPath))
                {
                    foreach (var line in File.ReadAllLines(modCppPath))
                    {
                        var match = ModCppAuthorRegex.Match(line);

                        if(match.Success)
                        {
                            return match.Groups["author"].Value;
                        }
                    }
                }
            }
            catch(Exception)
            {
                /* NOP */
            }

            return null;
        }

        /// <summary>
        /// Prefers the name in mod.cpp and otherwise derives one from the folder name. A null path
        /// makes Path.Combine throw, which is caught, and then yields "?".
        /// </summary>
        public static string GetModNameFromPath(string path)
        {
            try
            {
                string modCppPath = Path.Combine(path, "mod.cpp");

                if (Directory.Exists(path) && File.Exists(modCppPath))
                {
                    foreach (var line in File.ReadAllLines(modCppPath))
                    {
                        var match = ModCppNameRegex.Match(line);

                        if(match.Success)
                        {
                            return match.Groups["name"].Value;
                        }
                    }
                }
            }
            catch
            {
                /* NOP */
            }

            // For a folder "@My_Mod" without a usable mod.cpp, this returns "My Mod".
            return GetModNameFromFolderName(Path.GetFileName(path));
        }

        public static string GetModNameFromFolderName(string folderName)
        {
            return (folderName ?? "?").ReplaceString(".pbo", "", StringComparison.InvariantCultureIgnoreCase).Replace("_", " ").TrimStart('@');
        }

        /// <summary>
        /// Returns the later of the folder's last write time and the latest last-access time among
        /// the subdirectories found by the recursive search.
        /// </summary>
        private static DateTime CalculateModLastUpdateDate(CustomModDescriptor customModDescriptor)
        {
            // 1 January 2000 is the result when the folder is missing or the scan fails.
            DateTime result = new DateTime(2000, 1, 1);

            try
            {
                if (customModDescriptor.ModFolderPath != null && Directory.Exists(customModDescriptor.ModFolderPath))
                {
                    result = Directory.GetLastWriteTime(customModDescriptor.ModFolderPath);

                    var directories = Directory.GetDirectories(customModDescriptor.ModFolderPath, "", SearchOption.AllDirectories);

                    if (directories.Any())
                    {
                        // Uses last access time, not last write time, for the subdirectories.
                        DateTime lastAccessTimeOfFile = directories.Max(t => Directory.GetLastAccessTime(t));

                        result = result > lastAccessTimeOfFile ? result : lastAccessTimeOfFile;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged as warnings and whatever result was reached so far is
                // returned.
                Logger.Warn(ex);
            }

            return result;
        }

        /// <summary>
        /// Returns the total folder size, or 0 when the path is null, the folder is missing, or the
        /// size calculation throws.
        /// </summary>
        private static ulong CalculateModSize(CustomModDescriptor customModDescriptor)
        {
            ulong result = 0;

            try
            {
                if (customModDescriptor.ModFolderPath != null && Directory.Exists(customModDescriptor.ModFolderPath))
                {
                    result = FileSystemUtils.GetFolderSize(customModDescriptor.ModFolderPath);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }

            return result;
        }
    }
}
