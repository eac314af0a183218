/*
 * Applies a processed subscription list to the local extensions: removed addons are removed, added
 * ones are created and filled from Steam metadata, and updated ones are refreshed unless the game
 * is running with them loaded. UpdateExtensionFromSteamFileInfo copies the metadata and reports
 * whether anything changed and whether child ids need resolving. Items with children are
 * collected, then a single Steam request fetches the details of any child id not among the known
 * items. UpdateDependencies then keeps only the children that look like mods. Updated items that
 * were processed but had no changes become result.UnchangedAddons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Launcher.Extensions.Models;
using Launcher.Steam;
using log4net;
using Utils;

namespace Launcher.Extensions
{
    internal class ExtensionListUpdater : IExtensionListUpdater
    {
        /// <summary>
        /// WasUpdated is true when any tracked property changed. RequiresDependencyUpdate is true
        /// when the Steam item lists at least one child id; such items are resolved later, in a
        /// second pass.
        /// </summary>
        private struct UpdateResult
        {
            public bool WasUpdated;
            public bool RequiresDependencyUpdate;
        }

        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        /// <summary>
        /// Raised when the Steam title differs from the display name, ignoring case. The extension
        /// already holds the new name when handlers run.
        /// </summary>
        public event EventHandler<ExtensionEventArgs> RequestModRename;

        private readonly IExtensionListUpdateOperations _operations;
        private readonly ILauncherSteamFacade _facade;
        private readonly ISteamUgcDownloadManager _ugcDownloadManager;
        private readonly ILoadedExtensionsManager _loadManager;

        /// <summary>
        /// Sets none of the collaborator fields, so all four stay null.
        /// </summary>
        protected internal ExtensionListUpdater()
        {
            
        }

        /// <summary>
        /// All four collaborators are required. A null argument throws ArgumentNullException naming
        /// that parameter.
        /// </summary>
        public ExtensionListUpdater([NotNull] IExtensionListUpdateOperations operations, [NotNull] ILauncherSteamFacade facade, [NotNull] ISteamUgcDownloadManager ugcDownloadManager, [NotNull] ILoadedExtensionsManager loadManager)
        {
            if (operations == null)
            {
                throw new ArgumentNullException("operations");
            }
            if (facade == null)
            {
                throw new ArgumentNullException("facade");
            }
            if (ugcDownloadManager == null)
            {
                throw new ArgumentNullException("ugcDownloadManager");
            }

            if (loadManager == null)
            {
                throw new ArgumentNullException("loadManager");
            }

            _operations = operations;
            _facade = facade;
            _ugcDownloadManager = ugcDownloadManager;
            _loadManager = loadManager;
        }

        /// <summary>
        /// knownItems is enumerated without a null check, so it must be non-null. When dayzRunning
        /// is true, updated addons whose extension is loaded are skipped entirely and do not appear
        /// in UnchangedAddons.
        /// </summary>
        public async Task UpdateExtensionListAsync(bool dayzRunning, ListProcessingResult result, IList<SteamFileInfo> knownItems)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            // Each removed addon is logged and passed to RemoveExtension before any additions or
            // updates run.
            result.RemovedAddons.TryForEach(
                v =>
                {
                    Logger.InfoFormat("Steam item detected as unsubscribed {0}. Will cancel download and remove files.", v.DisplayName);
                    _operations.RemoveExtension(v);
                });

            // Filled from both the added and the updated loops and read only after both finish, so
            // one Steam request can cover every unknown child id.
            ISet<SteamFileInfo> requiresDependencyUpdate = new HashSet<SteamFileInfo>();

            foreach (var steamFileInfo in result.AddedAddons)
            {
                var info = steamFileInfo;

                // An exception on one item is logged and skips that item's remaining steps. If
                // creation or filling fails, the extension is never added, and later items still
                // run.
                try
                {
                    Logger.InfoFormat("Processing (Added):   {0} - {1}", info.PublishedId, info.Title);

                    var newExtension = ExtensionFactory.CreateFromSteamFileInfo(info, _operations.GetModFolderPath());

                    // Metadata is filled before AddExtension, so the extension is added already
                    // populated; WasUpdated is ignored for new items.
                    var updateResult = await UpdateExtensionFromSteamFileInfo(newExtension, info).ConfigureAwait(false);
                    if (updateResult.RequiresDependencyUpdate)
                    {
                        requiresDependencyUpdate.Add(info);
                    }

                    _operations.AddExtension(newExtension);
                    _ugcDownloadManager.ForceRefreshItemState(info.PublishedId, newExtension);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }

            // Holds updated items that went through UpdateExtensionFromSteamFileInfo without any
            // property change.
            var notUpdated = new List<SteamFileInfo>();
            foreach (var steamFileInfo in result.UpdatedAddons)
            {
                var info = steamFileInfo;
                try
                {
                    // An item with no matching extension is skipped silently and is not counted as
                    // unchanged.
                    var extension = _operations.FindMatchingExtension(info);
                    if (extension != null)
                    {
                        // Proceed when the game is not running, or when this extension is not
                        // loaded. For example, dayzRunning true with a loaded extension means no
                        // update this round.
                        if (!dayzRunning || !_loadManager.IsLoaded(extension.Identifier))
                        {
                            var updateResult = await UpdateExtensionFromSteamFileInfo(extension, info).ConfigureAwait(false);

                            if (!updateResult.WasUpdated)
                            {
                                notUpdated.Add(info);
                            }
                            else
                            {
                                Logger.InfoFormat("Processing (Updated): {0} - {1}", info.PublishedId, info.Title);
                            }

                            if (updateResult.RequiresDependencyUpdate)
                            {
                                requiresDependencyUpdate.Add(info);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }

            Logger.InfoFormat("Processing (Dependencies):");
            Logger.InfoFormat(" - requesting info for unknown items");

            // Example: A has children {1,2} and B has {2,3}; known ids are {1}, so unknown
            // dependencies are {2,3}.
            var allDependencies = requiresDependencyUpdate.SelectMany(t => t.ChildrenIds).ToHashSet();
            var allKnownIds = knownItems.Select(t => t.PublishedId).ToHashSet();
            var unknownDependencies = allDependencies.Except(allKnownIds).ToHashSet();

            var dependenciesData = new List<SteamFileInfo>();
            // The Steam request is skipped when every child id is already known.
            if (unknownDependencies.Count > 0)
            {
                var dependencies = await _facade.RequestUgcDetailAsync(unknownDependencies.ToArray(), UgcDetailRequestFlags.None).ConfigureAwait(false);
                dependenciesData.AddRange(dependencies.List);
            }

            // Fetched details plus known items give the set of ids accepted as dependencies: only
            // entries with a non-empty title and a tag equal to "Mod", ignoring case. Child ids
            // that fail these tests are dropped from every dependency list.
            var dependenciesDataMaterialized = dependenciesData.Union(knownItems).Where(t => !string.IsNullOrEmpty(t.Title)).Where(t => t.Tags.Contains("Mod", StringComparer.InvariantCultureIgnoreCase)).Select(t=>t.PublishedId).ToHashSet();

            Logger.InfoFormat(" - updating existing items");
           
            // Each extension is looked up again; items whose extension is missing, for example
            // after a failed add, are skipped. The bool from UpdateDependencies is not used here.
            foreach (var info in requiresDependencyUpdate)
            {
                var extension = _operations.FindMatchingExtension(info);
                if (extension != null)
                {
                    UpdateDependencies(extension, info, dependenciesDataMaterialized);
                }
            }

            Logger.InfoFormat(" - done");

            // This replaces the list held in UnchangedAddons rather than appending to it.
            result.UnchangedAddons = notUpdated;
        }

        /// <summary>
        /// The extension must carry SteamStorageInfo, or InvalidOperationException is thrown.
        /// Update date, size, title, owner, preview handle and clearing dependencies count as
        /// changes; the other storage fields are overwritten without affecting the result.
        /// </summary>
        private async Task<UpdateResult> UpdateExtensionFromSteamFileInfo([NotNull] ExtensionInfo extension, [NotNull] SteamFileInfo info)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }

            if (!extension.StorageInfo.Is<SteamStorageInfo>())
            {
                throw new InvalidOperationException("Extension has invalid storage specific date type.");
            }

            var updated = false;
            var needsDependenciesPopullation = false;

            // Set even when nothing else changes.
            extension.IsFresh = true;

            if (extension.LastUpdateDate != info.TimeUpdated)
            {
                extension.LastUpdateDate = info.TimeUpdated;
                updated = true;
            }

            if (extension.FileSystemSpaceRequired != info.FileSize)
            {
                extension.FileSystemSpaceRequired = info.FileSize;
                updated = true;
            }

            // Case-only title differences neither rename the extension nor count as an update.
            if (!string.Equals(extension.DisplayName, info.Title, StringComparison.InvariantCultureIgnoreCase))
            {
                extension.DisplayName = info.Title;
                RequestModRename.Raise(this, new ExtensionEventArgs(extension));
                updated = true;
            }

            // Null ChildrenIds leaves dependencies untouched. An empty list clears them at once
            // and counts only if SetDependencies reports a change. A non-empty list is deferred to
            // UpdateDependencies.
            if (info.ChildrenIds != null)
            {
                if (info.ChildrenIds.Any())
                {
                    needsDependenciesPopullation = true;
                }
                else
                {
                    updated |= extension.SetDependencies(new List<ulong>());
                }
            }

            var storage = (SteamStorageInfo)extension.StorageInfo;

            // Stored as Unix seconds cast to uint.
            storage.LastUpdate = (uint)info.TimeUpdated.ToUnixTime();
            storage.FileHandle = info.FileHandle;
            storage.FileSystemSize = info.FileSize;
            storage.DisplayName = info.Title;
            storage.IsUgcContent = !info.IsLegacyWorkshopItem;
            storage.LegacyFileName = info.Filename;

            // The new owner id is always stored and counts as an update. The displayed author is
            // refreshed only when the author service exists and is initialized.
            if (storage.OwnerUserId != info.AuthorId)
            {
                storage.OwnerUserId = info.AuthorId;

                if (_facade.AuthorService != null && _facade.AuthorService.IsInitialized)
                {
                    var name = _facade.UserNamesService.GetUserNameIfKnownAsync(info.AuthorId);                

                    if (extension.Author != name)
                    {
                        extension.Author = name;
                    }
                }

                updated = true;
            }

            // The cached PreviewImage belonged to the old handle, so it is dropped.
            if (storage.PreviewImageFileHandle != info.PreviewFileHandle)
            {
                storage.PreviewImageFileHandle = info.PreviewFileHandle;
                extension.PreviewImage = null;
                updated = true;
            }

            return new UpdateResult
            {
                WasUpdated = updated,
                RequiresDependencyUpdate = needsDependenciesPopullation
            };
        }

        /// <summary>
        /// Keeps only the child ids present in the accepted set. For example, children {1,2,3} with
        /// accepted {2,3,9} gives dependencies {2,3}. Returns whether SetDependencies reported a
        /// change.
        /// </summary>
        private bool UpdateDependencies([NotNull] ExtensionInfo extension, [NotNull] SteamFileInfo info, ISet<ulong> dependenciesDataMaterialized)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }

            if (!extension.StorageInfo.Is<SteamStorageInfo>())
            {
                throw new InvalidOperationException("Extension has invalid storage specific date type.");
            }

            extension.IsFresh = true;

            // A null or empty child list clears the dependencies but returns false, even if
            // clearing changed something.
            if (info.ChildrenIds == null || info.ChildrenIds.Count == 0)
            {
                extension.SetDependencies(new List<ulong>());
                return false;
            }

            return extension.SetDependencies(dependenciesDataMaterialized.Intersect(info.ChildrenIds).ToArray());
        }
    }
}
