/*
 * Finds mod folders below RootDirectory by looking for files matching "*.?bo" that sit directly in
 * a folder named "Addons" (any letter case). It skips the Addons folder whose parent IsSame treats
 * as DayZFolderPath. FindMods filters the files with HasAddonFolderStructure and groups them by
 * the folder above Addons, so each group becomes one CustomModDescriptor. Both methods read the
 * two directory properties that the constructor sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Launcher.Extensions;

using log4net;

using Utils;
using Utils.IO;

namespace Launcher.Extensions
{
    public class DefaultModDiscoveryStrategy : IModDiscoveryStrategy
    {
        /// <summary>
        /// Erzeugt eine neue Instanz.
        /// </summary>
        public DefaultModDiscoveryStrategy(DirectoryInfo rootDirectory,
                                           DirectoryInfo dayzFolderPath)
        {
            RootDirectory = rootDirectory;
            DayZFolderPath = dayzFolderPath;
        }

        /// <summary>
        /// ruft den Wurzelsordner ab bzw. legt ihn fest.
        /// </summary>
        public DirectoryInfo RootDirectory { get; set; }

        /// <summary>
        /// Ruft den DayZFolder ab bzw. lsegt ihn fest.
        /// </summary>
        public DirectoryInfo DayZFolderPath { get; set; }

        public IEnumerable<CustomModDescriptor> FindMods()
        {
            // ToLookup runs at once, so the disk is scanned when FindMods is called, but
            // descriptors are only built as the result is enumerated. Keys ignore case, so
            // @A\Addons\x.pbo and @a\addons\y.pbo end up in one group.
            var aa = from grp in (from pboFile in RootDirectory.EnumerateFiles("*.?bo",
                                                                               SearchOption.AllDirectories)
                                                               .Where(HasAddonFolderStructure)
                                                               .Distinct()
                                  let parent = pboFile.Directory
                                  select new
                                  {
                                      PboFile = pboFile.FullName,
                                      ParentDirectory = parent,
                                      ParentParentDirectory = parent.Parent
                                  }).ToLookup(t => t.ParentParentDirectory.FullName,
                                              StringComparer.InvariantCultureIgnoreCase)
                     select
                         new CustomModDescriptor(grp.Key,
                                                 (from t1 in grp
                                                  select t1.PboFile).ToList(),
                                                 RootDirectory.FullName);
            // Each descriptor gets its Addons parent path, its file paths and the root path.
            return aa;
        }

        private bool HasAddonFolderStructure([NotNull] FileInfo pboFileInfo)
        {
            if (pboFileInfo == null)
            {
                throw new ArgumentNullException("pboFileInfo");
            }
            // Returns false when the file's folder has no parent, such as an Addons folder at a
            // drive root, so the grouping key is never null.
            return pboFileInfo.Directory != null
                   && pboFileInfo.Directory.Parent != null
                   && string.Equals(pboFileInfo.Directory.Name,
                                    "Addons",
                                    StringComparison.InvariantCultureIgnoreCase)
                   && !pboFileInfo.Directory.Parent.IsSame(DayZFolderPath);
        }
    }
}
