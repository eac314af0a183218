/*
 * Browse-for-folder counterpart of FileValueParameter: PART_BrowseForFolder opens an
 * OpenFolderDialog, optionally multi-select, and each chosen folder is trimmed, made relative to
 * RelativeToPath and written into ParamValue. GetValues and GetCoerceValue strip trailing
 * backslashes and spaces from every entry, so stored folder paths do not end in a separator.
 * GetPathToOpenOn fills BasePath with the current directory when it is null, so calling it has a
 * lasting effect on the control. The dialog style comes from application settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using SharedResources.Win32.FileDialogs;
using Utils;
using Launcher.Properties;
using SharedResources;
using log4net;

namespace CustomControls
{
    public class FolderValueParameter : FileSystemValueParameter
    {
        /// <summary>
        /// Own registration, distinct from FileValueParameter.BasePathProperty; the two classes
        /// share a base but not this property.
        /// </summary>
        public static readonly DependencyProperty BasePathProperty = DependencyProperty.Register("BasePath", typeof(string), typeof(FolderValueParameter), new PropertyMetadata(default(string)));

        [System.Windows.LocalizabilityAttribute(System.Windows.LocalizationCategory.NeverLocalize)]
        public bool AllowMultipleFolders
        {
            // Alias for the base AllowMultipleItems; the same flag also sets MultiSelect on the
            // dialog.
            get { return AllowMultipleItems; }
            set { AllowMultipleItems = value; }
        }

        public string FolderSeparator
        {
            get { return ItemSeparator; }
            set { ItemSeparator = value; }
        }

        [System.Windows.LocalizabilityAttribute(System.Windows.LocalizationCategory.NeverLocalize)]
        public bool ShowFiles
        {
            get;
            set;
        }

        [System.Windows.LocalizabilityAttribute(System.Windows.LocalizationCategory.NeverLocalize)]
        public string BasePath
        {
            get { return (string)GetValue(BasePathProperty); }
            set { SetValue(BasePathProperty, value); }
        }

        /// <summary>
        /// This will only applied if the directory exists.
        /// If no path is given the last element of the param value will be used. (You can extend '<see cref="CustomControls.FileSystemValueParameter.GetLastValue"/>')
        /// </summary>
        [System.Windows.LocalizabilityAttribute(System.Windows.LocalizationCategory.NeverLocalize)]
        public bool UseLastBasePath
        {
            get;
            set;
        }

        protected override string GetCoerceValue()
        {
            // Entries are joined back with ItemSeparator after trimming, then the whole result is
            // quoted if it contains a space. For example, C:\A\ and C:\B C with ";" give C:\A;C:\B
            // C wrapped in quotes.
            var val = string.Join(ItemSeparator, GetValues().Select(t => t.TrimEnd('\\', ' ')));

            if (!val.StartsWith("\"") && !val.EndsWith("\"") && val.IndexOf(' ') > -1)
            {
                return "\"" + val + "\"";
            }

            return val;
        }

        /// <summary>
        /// Makes sure no backslash or whitespace ends a value
        /// </summary>
        /// <returns></returns>
        protected override IList<string> GetValues()
        {
            // For example, "C:\Mods\ " becomes "C:\Mods".
            return base.GetValues().Select(t => t.TrimEnd('\\', ' ')).ToList();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var btn = GetTemplateChild("PART_BrowseForFolder") as Button;

            if (btn != null)
            {
                btn.Click += ButtonOnClick;
            }
        }


        public virtual string GetPathToOpenOn()
        {
            var path = GetLastValue();

            // The current directory becomes the stored BasePath the first time this runs, so later
            // calls and ButtonOnClick see it too.
            if (BasePath == null)
            {
                BasePath = Directory.GetCurrentDirectory();
            }

            if (string.IsNullOrWhiteSpace(path))
            {
                return BasePath;
            }
            
            // For a rooted value naming an existing file, the dialog opens in that file's folder.
            // For an existing folder it opens on the folder's parent, where the folder itself is
            // listed. Anything else falls back to BasePath.
            if (Path.IsPathRooted(path))
            {
                var combinedCheckFile = new FileInfo(path);
                if (combinedCheckFile.Exists && combinedCheckFile.Directory != null && combinedCheckFile.Directory.Exists)
                {
                    return combinedCheckFile.DirectoryName;
                }

                var combinedCheckDir = new DirectoryInfo(path);
                if (!combinedCheckDir.Exists || combinedCheckDir.Parent == null)
                {
                    return BasePath;
                }
                return combinedCheckDir.Parent.FullName;
            }

            // Relative values are resolved against BasePath by the same rules, so BasePath C:\Game
            // and an existing folder value mods\a give C:\Game\mods.
            var combined = Path.Combine(BasePath, path);

            var combinedFile = new FileInfo(combined);
            if (combinedFile.Exists && combinedFile.Directory != null && combinedFile.Directory.Exists)
            {
                return combinedFile.DirectoryName;
            }

            var combinedDir = new DirectoryInfo(combined);
            if (!combinedDir.Exists || combinedDir.Parent == null)
            {
                return BasePath;
            }
            return combinedDir.Parent.FullName;
        }

        private void ButtonOnClick(object sender, RoutedEventArgs routedEventArgs)
        {
            // The old dialog style is chosen by a user setting. With UseLastBasePath off, the raw
            // BasePath, possibly null, becomes the starting folder.
            var openFolderDialog = new OpenFolderDialog
            {
                ForceOldDialog = Settings.Default.UseOldFolderSelectionDialog,
                InitialFolder = UseLastBasePath ? GetPathToOpenOn() : BasePath,
                MultiSelect = AllowMultipleFolders
            };

            // The dialog is owned by the application's main window.
            if (openFolderDialog.ShowDialog(Application.Current.MainWindow))
            {
                foreach (var selectedFolderPath in openFolderDialog.SelectedFolders)
                {
                    var path = selectedFolderPath ?? "";

                    if (TrimWhitespaceAroundSeparator)
                    {
                        path = path.Trim();
                    }

                    if (!string.IsNullOrWhiteSpace(RelativeToPath))
                    {
                        path = MakeRelativePath(RelativeToPath.TrimEnd('\\') + "\\", path);
                    }

                    // In single mode each selected folder overwrites ParamValue in turn, so only
                    // the last one in SelectedFolders is kept.
                    if (!AllowMultipleFolders)
                    {
                        ParamValue = path;
                    }
                    else
                    {
                        // GetValues re-reads ParamValue on every iteration, so folders added
                        // earlier in the same loop are included and exact duplicates are skipped.
                        var pathList = GetValues();
                        if (!pathList.Contains(path)) pathList.Add(path);
                        ParamValue = string.Join(ItemSeparator, pathList);
                    }
                }
            }
        }
    }
}
