/*
 * Shared base for parameters whose value holds one or more file system paths, separated by
 * ItemSeparator when AllowMultipleItems is set. GetValues splits the raw value, GetLastValue picks
 * the entry a browse dialog should start from, and GetCoerceValue quotes paths containing spaces.
 * MakeRelativePath, backed by IsSubpath, lets derived controls store a chosen path relative to
 * RelativeToPath when it lies beneath it.
 */
using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows;
using Microsoft.Win32;
using Utils;

namespace CustomControls
{
    public abstract class FileSystemValueParameter : ValueParameter
    {
        public static readonly DependencyProperty RelativeToPathProperty = DependencyProperty.Register("RelativeToPath", typeof(string), typeof(FileSystemValueParameter), new PropertyMetadata(default(string)));

        public static readonly DependencyProperty ItemSeparatorProperty = DependencyProperty.Register("ItemSeparator", typeof(string), typeof(FileSystemValueParameter), new PropertyMetadata(default(string)));

        /// <summary>
        /// Set by derived classes through their own public aliases. It decides whether GetLastValue
        /// reads the whole value or only its last entry.
        /// </summary>
        [System.Windows.LocalizabilityAttribute(System.Windows.LocalizationCategory.NeverLocalize)]
        protected bool AllowMultipleItems
        {
            get;
            set;
        }

        public string ItemSeparator
        {
            get { return (string)GetValue(ItemSeparatorProperty); }
            set { SetValue(ItemSeparatorProperty, value); }
        }

        [System.Windows.LocalizabilityAttribute(System.Windows.LocalizationCategory.NeverLocalize)]
        public bool TrimWhitespaceAroundSeparator
        {
            get;
            set;
        }

        [System.Windows.LocalizabilityAttribute(System.Windows.LocalizationCategory.NeverLocalize)]
        public string RelativeToPath
        {
            get { return (string)GetValue(RelativeToPathProperty); }
            set { SetValue(RelativeToPathProperty, value); }
        }


        /// <summary>
        /// With multiple items the last split entry is returned: "a;b;" with separator ";" gives
        /// "b", and an empty or separator-only value gives "". Otherwise the whole raw value is
        /// returned, or "" when it is null.
        /// </summary>
        protected virtual string GetLastValue()
        {
            var pVal = ParamValue ?? "";

            if (AllowMultipleItems)
            {
                var values = GetValues();

                var lastOrDefault = values.LastOrDefault();
                if (lastOrDefault == null)
                {
                    return "";
                }

                pVal = lastOrDefault;
            }
            return pVal;
        }

        protected virtual System.Collections.Generic.IList<string> GetValues()
        {
            // Empty entries are removed before trimming, so with trimming on, "a; ;b" yields "a",
            // "" and "b".
            return (ParamValue ?? "")
                    .Split(new[] { ItemSeparator }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s =>
                    {
                        return TrimWhitespaceAroundSeparator ? s.Trim() : s;
                    })
                    .ToList();
        }

        protected override string GetCoerceValue()
        {
            var val = (ParamValue ?? "").Trim();

            // Wraps the trimmed value in quotes when it contains a space and has no quote at
            // either end, so C:\My Mods becomes "C:\My Mods". A value with a quote at only one end
            // is left unchanged.
            if (!val.StartsWith("\"") && !val.EndsWith("\"") && val.IndexOf(' ') > -1)
            {
                return "\"" + val + "\"";
            }

            return val;
        }

        /// <summary>
        /// Makes the target path relative to the base path if it lies below it
        /// </summary>
        /// <param name="basePath"></param>
        /// <param name="targetPath"></param>
        /// <returns></returns>
        protected static string MakeRelativePath(string basePath, string targetPath) {
            if (IsSubpath(basePath, targetPath))
            {
                // MakeRelativeUri treats a base without a trailing separator as a file, which is
                // why callers append a backslash. For base C:\Game\ and target C:\Game\mods\a.txt
                // the result is mods/a.txt with forward slashes, and unescaping turns sequences
                // such as %20 back into spaces.
                var baseUri = new Uri(basePath, UriKind.Absolute);
                var pathUri = new Uri(targetPath, UriKind.Absolute);

                return Uri.UnescapeDataString(baseUri.MakeRelativeUri(pathUri).ToString());
            }

            // Paths outside the base stay absolute, with any forward slashes turned into
            // backslashes.
            return targetPath.Replace('/', '\\');
        }

        /// <summary>
        /// Checks whether the target path lies below the base path
        /// </summary>
        /// <param name="basePath"></param>
        /// <param name="targetPath"></param>
        /// <returns></returns>
        private static bool IsSubpath(string basePath, string targetPath)
        {
            var trimChars = new[] { '/', '\\' };
            var baseDirectory = new DirectoryInfo(basePath);
            var child = new DirectoryInfo(targetPath);

            bool isChild = false;

            // Walks up from the target's parent, comparing full names case-insensitively with
            // separators trimmed from both ends. A target equal to the base is never reported as a
            // child, since only its ancestors are compared. For base C:\Game, target
            // C:\Game\mods\a matches at its second ancestor.
            while (child.Parent != null)
            {
                if (string.Equals(child.Parent.FullName.Trim(trimChars), baseDirectory.FullName.Trim(trimChars), StringComparison.InvariantCultureIgnoreCase))
                {
                    isChild = true;
                    break;
                }

                child = child.Parent;
            }

            return isChild;
        }
    }
}
