/*
 * Describes a mod folder found while searching a path: its folder path, the folder name used as
 * mod name, and its addon file list. Equality and hashing both go through the normalized folder
 * path, so two descriptors built for the same folder compare equal and land in the same hash
 * bucket.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Utils;

namespace Launcher.Extensions
{
    public class CustomModDescriptor : IEquatable<CustomModDescriptor>
    {
        public string ModName { get; set; }

        public string ModFolderPath { get; set; }

        public string DisplayName => (ModName ?? "").TrimStart('@');

        public IList<string> AddonFiles { get; private set; }

        public string SearchedPath { get; set; }

        public CustomModDescriptor(string modFolderPath, IList<string> addonFiles, string searchedPath)
        {
            SearchedPath = searchedPath;
            ModFolderPath = modFolderPath;
            // DirectoryInfo.Name is the last path segment, for example "@MyMod" for a path ending
            // in "\@MyMod".
            ModName = new DirectoryInfo(modFolderPath).Name;
            // A null list is replaced by an empty one, so AddonFiles is never null after
            // construction.
            AddonFiles = addonFiles ?? new List<string>();
        }

        public bool Equals(CustomModDescriptor other)
        {
            if(ReferenceEquals(null, other)) return false;
            if(ReferenceEquals(this, other)) return true;

            // Two blank or whitespace-only paths count as equal; otherwise the normalized paths
            // are compared as strings.
            return (string.IsNullOrWhiteSpace(ModFolderPath) && string.IsNullOrWhiteSpace(other.ModFolderPath))
                || ModFolderPath.NormalizePath() == other.ModFolderPath.NormalizePath();
        }

        public override bool Equals(object obj)
        {
            if(ReferenceEquals(null, obj)) return false;
            if(ReferenceEquals(this, obj)) return true;
            // An exact runtime type match is required, so an instance of a derived type never
            // equals a base instance.
            if(obj.GetType() != this.GetType())
                return false;
            return Equals((CustomModDescriptor)obj);
        }

        public override int GetHashCode()
        {
            // A null folder path hashes to 0.
            return ModFolderPath?.NormalizePath().GetHashCode() ?? 0;
        }

        public static bool operator ==(CustomModDescriptor left, CustomModDescriptor right) => Equals(left, right);

        public static bool operator !=(CustomModDescriptor left, CustomModDescriptor right) => !Equals(left, right);
    }
}
